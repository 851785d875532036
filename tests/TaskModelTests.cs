/*
 * Checks the task model: how DueDateCalculator finds the next due date for each recurrence rule,
 * how completing a repeating task creates its follow-up, how local date and time are stored and
 * read back, and how RepeatSelector describes a rule. Repeating builds an unsaved task with the
 * rule fields set and its UTC date computed; Next passes it to nextDueDate and keeps only the
 * date. Tests that touch the database start from Fresh, while the pure date tests do not.
 */
using System;
using System.Linq;
using EpicWin;
using UnityEngine;
using Xunit;
using static Support;

public class TaskModelTests
{
    /// <summary>
    /// freq and aux are read by each rule in its own way: for GIVEN_PERIOD a count and a Period,
    /// for DAYS_OF_WEEK a week step and a day mask, for DAYS_OF_MONTH a month step and a day-bit
    /// mask, and for DAYS_EACH_MONTH a DayOfWeek and a WeekOfMonth.
    /// </summary>
    static Task Repeating(DateTime due, Recurrance rule, int freq, int aux)
    {
        var task = AppStartControl.newTask(due, "repeat", 100);
        task.RecurranceRule = (int)rule;
        task.RepeatFreq = freq;
        task.RepeatFreqAux = aux;
        task.SetLocalTime(due.Hour, due.Minute);
        // The UTC date and time are computed from the local ones set just above, so the local time
        // has to be set first.
        task.SetUTCDateAndTime();
        return task;
    }

    static DateTime Next(DateTime due, Recurrance rule, int freq, int aux)
    {
        return DueDateCalculator.nextDueDate(Repeating(due, rule, freq, aux)).Date;
    }

    [Fact]
    public void NextDueDateFollowsEachRule()
    {
        // 31 January plus two months lands on 31 March.
        Assert.Equal(new DateTime(2030, 3, 31), Next(new DateTime(2030, 1, 31), Recurrance.GIVEN_PERIOD, 2, (int)Period.Month));
        Assert.Equal(new DateTime(2030, 1, 15), Next(new DateTime(2030, 1, 1), Recurrance.GIVEN_PERIOD, 2, (int)Period.Week));
        // Friday 4 January, then every second week on Monday and Friday: the next week is skipped.
        Assert.Equal(new DateTime(2030, 1, 14), Next(new DateTime(2030, 1, 4), Recurrance.DAYS_OF_WEEK, 2, (int)(Days.Monday | Days.Friday)));
        // Due on a Saturday, every second Saturday: the week after it is skipped too.
        Assert.Equal(new DateTime(2031, 3, 22), Next(new DateTime(2031, 3, 8), Recurrance.DAYS_OF_WEEK, 2, (int)Days.Saturday));
        // The mask sets bits 14 and 31; bit 14 is the 15th, since day d uses bit d - 1.
        var fifteenthAndLast = (1 << 14) | (1 << 31);
        // From 20 January the next set day is 31 January.
        Assert.Equal(new DateTime(2030, 1, 31), Next(new DateTime(2030, 1, 20), Recurrance.DAYS_OF_MONTH, 2, fifteenthAndLast));
        // From 31 January with a two-month step, February is skipped and the next match is 15
        // March.
        Assert.Equal(new DateTime(2030, 3, 15), Next(new DateTime(2030, 1, 31), Recurrance.DAYS_OF_MONTH, 2, fifteenthAndLast));
        // March 2030 begins on a Friday, and its last Friday is the 29th.
        Assert.Equal(new DateTime(2030, 3, 29), Next(new DateTime(2030, 3, 1), Recurrance.DAYS_EACH_MONTH, (int)DayOfWeek.Friday, (int)WeekOfMonth.Last));
        Assert.Equal(new DateTime(2030, 1, 25), Next(new DateTime(2030, 1, 1), Recurrance.DAYS_EACH_MONTH, (int)DayOfWeek.Friday, (int)WeekOfMonth.Last));
        // The Mondays of January 2030 fall on 7, 14 and 21, so the third Monday is the 21st.
        Assert.Equal(new DateTime(2030, 1, 21), Next(new DateTime(2030, 1, 1), Recurrance.DAYS_EACH_MONTH, (int)DayOfWeek.Monday, (int)WeekOfMonth.Third));
        // Due months ago: the next third Monday after today, as with the other rules.
        var late = Next(DateTime.Today.AddMonths(-6), Recurrance.DAYS_EACH_MONTH, (int)DayOfWeek.Monday, (int)WeekOfMonth.Third);
        Assert.InRange(late, DateTime.Today.AddDays(1), DateTime.Today.AddDays(35));
        // A task without a rule never repeats, and its next due date is DateTime.MaxValue.
        Assert.Equal(DateTime.MaxValue, DueDateCalculator.nextDueDate(AppStartControl.newTask(DateTime.Today, "once", 100)));
    }

    [Fact]
    public void AGivenPeriodInThePastLandsOnTodayOrLater()
    {
        // Six days ago plus three steps of two days lands exactly on today.
        Assert.Equal(DateTime.Today, Next(DateTime.Today.AddDays(-6), Recurrance.GIVEN_PERIOD, 2, (int)Period.Day));
    }

    [Fact]
    public void CompletingARepeatingTaskMakesOneFollowUp()
    {
        Fresh();
        var task = TaskRepository.Insert(Repeating(new DateTime(2030, 1, 31, 9, 30, 0), Recurrance.GIVEN_PERIOD, 2, (int)Period.Month));
        TaskRepository.Complete(task);
        // The task is completed twice, through a fresh read the second time; still only one
        // follow-up may exist.
        TaskRepository.Complete(TaskRepository.GetTask(task.Quest_Id));
        var next = TaskRepository.GetTasksAsList().Single();
        Assert.Equal(new DateTime(2030, 3, 31, 9, 30, 0), next.GetDateTimeLocal());
        // The follow-up keeps the rule and the 9:30 time, is not complete and has a Repeated count
        // of 0, while the original task stays complete.
        Assert.Equal(new[] { 0, (int)Recurrance.GIVEN_PERIOD, 2, (int)Period.Month, 0 }, new[] { next.Complete, next.RecurranceRule, next.RepeatFreq, next.RepeatFreqAux, next.Repeated });
        Assert.Equal(1, TaskRepository.GetTask(task.Quest_Id).Complete);
    }

    [Fact]
    public void ADateOrATimeSetAloneKeepsTheOtherPart()
    {
        Fresh();
        var task = TaskRepository.Insert(AppStartControl.newTask(new DateTime(2030, 5, 6), "t", 100));
        task = TaskRepository.GetTask(task.Quest_Id);
        task.SetLocalTime(7, 45);
        task.SetUTCDateAndTime();
        Assert.Equal(new DateTime(2030, 5, 6, 7, 45, 0), task.GetDateTimeLocal());
        TaskRepository.Save(task);
        task = TaskRepository.GetTask(task.Quest_Id);
        task.SetLocalDate(new DateTime(2031, 2, 3));
        task.SetUTCDateAndTime();
        Assert.Equal(new DateTime(2031, 2, 3, 7, 45, 0), task.GetDateTimeLocal());
        // 7:45 is 7 × 60 + 45 = 465 minutes.
        Assert.Equal(465, task.GetTimeAsMinutesLocal());
    }

    [Theory]
    [InlineData("Etc/GMT+12")]
    [InlineData("Pacific/Kiritimati")]
    public void NoDueDateStoresAndReadsBackInAnyZone(string zone)
    {
        InZone(zone, () =>
        {
            var task = AppStartControl.newTask(DateTime.Today, "someday", 100);
            task.SetLocalDate(DateTime.MaxValue);
            // A late local time on the last possible date must not push the UTC value past
            // DateTime.MaxValue in either zone.
            task.SetLocalTime(23, 30);
            task.SetUTCDateAndTime();
            Assert.Equal(DateTime.MaxValue.Date, task.GetDateTimeLocal().Date);
            // DueDate holds milliseconds since 1970, and it must still read as a date within a
            // year of DateTime.MaxValue.
            Assert.True(new DateTime(1970, 1, 1).AddMilliseconds(task.DueDate) > DateTime.MaxValue.AddYears(-1));
        });
    }

    /// <summary>
    /// Sets the task being edited, builds a RepeatSelector with its recurrenceText under
    /// input_field, and returns the text shown after one frame.
    /// </summary>
    static string RepeatText(Task task)
    {
        Host.Reset();
        EditTaskControl.SetTask(task, false);
        var selector = Obj("repeat", null, typeof(RepeatSelector));
        var text = Obj("recurrenceText", Obj("input_field", selector), typeof(TextMesh));
        Host.Frame();
        return Shown(text);
    }

    [Fact]
    public void RepeatSelectorDescribesEachRule()
    {
        var today = DateTime.Today;
        Assert.Equal("Every 2 weeks", RepeatText(Repeating(today, Recurrance.GIVEN_PERIOD, 2, (int)Period.Week)));
        Assert.Equal("Every 1 day", RepeatText(Repeating(today, Recurrance.GIVEN_PERIOD, 1, (int)Period.Day)));
        // Chosen days are shown in the order Monday, Wednesday, Friday, Sunday, as in "MWFrSu".
        Assert.Equal("MWFrSu every 2 weeks", RepeatText(Repeating(today, Recurrance.DAYS_OF_WEEK, 2, (int)(Days.Monday | Days.Wednesday | Days.Friday | Days.Sunday))));
        Assert.Equal("Some days every 2 months", RepeatText(Repeating(today, Recurrance.DAYS_OF_MONTH, 2, 1)));
        // A step of one month reads "every month", where a step of 2 reads "every 2 months".
        Assert.Equal("Some days every month", RepeatText(Repeating(today, Recurrance.DAYS_OF_MONTH, 1, 1)));
        Assert.Equal("Last Friday every month", RepeatText(Repeating(today, Recurrance.DAYS_EACH_MONTH, (int)DayOfWeek.Friday, (int)WeekOfMonth.Last)));
        Assert.Equal("Never", RepeatText(AppStartControl.newTask(today, "once", 100)));

        var task = Repeating(today, Recurrance.GIVEN_PERIOD, 2, (int)Period.Week);
        RepeatText(task);
        Touches();
        GameObject.Find("repeat").AddComponent<BoxCollider>();
        // Tapping the selector is expected to open TaskRepeatMenu and hand over the same task
        // instance, not a copy.
        Tap(GameObject.Find("repeat"));
        Assert.Same(task, RecurrenceControl.CurrentTask);
        Assert.Equal("TaskRepeatMenu", Application.loadedLevelName);
    }
}
