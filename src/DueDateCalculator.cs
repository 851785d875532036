using System;
using EpicWin;
using UnityEngine;

internal class DueDateCalculator
{
    /// <summary>
    /// Any rule outside the four handled ones yields DateTime.MaxValue.
    /// </summary>
    public static DateTime nextDueDate(Task task)
    {
        switch (task.RecurranceRule)
        {
            case (int) Recurrance.GIVEN_PERIOD:
                return handleGivenPeriod(task);

            case (int) Recurrance.DAYS_OF_WEEK:
                return handleDaysOfWeek(task);

            case (int) Recurrance.DAYS_OF_MONTH:
                return handleDaysOfMonth(task);

            case (int) Recurrance.DAYS_EACH_MONTH:
                return handleDaysEachMonth(task);
            default:
                // 9999-12-31
                return DateTime.MaxValue;
        }
    }

    private static DateTime handleGivenPeriod(Task task)
    {
        int freq = task.RepeatFreq;
        Period period = (Period) task.RepeatFreqAux;
        DateTime oldDueDate = task.GetDateTimeLocal();
        Debug.Log("old due date " + oldDueDate);

        DateTime d = task.GetDateTimeLocal();

        // Search for next date but do not skip due dates
        do
        {
            switch (period)
            {
                case Period.Day:
                    d = d.AddDays(freq);
                    break;
                case Period.Month:
                    d = d.AddMonths(freq);
                    break;
                case Period.Week:
                    d = d.AddDays(freq*7);
                    break;
                case Period.Year:
                    d = d.AddYears(freq);
                    break;
            }
        } while (d < DateTime.Today);
        Debug.Log("new due date " + d);
        return d;
    }

    /// <summary>
    /// Example: 2,3 refers to Monday and Wednesday, freq==2 => each 2nd week
    /// </summary>
    /// <returns>The next due date</returns>
    private static DateTime handleDaysOfWeek(Task task)
    {
        Weekdays weekdays = new Weekdays(task.RepeatFreqAux);
        int freq = task.RepeatFreq;

        DateTime date = task.GetDateTimeLocal();
        while (true)
        {
            // Each Saturday, the old due date included, the remaining freq-1 weeks are skipped.
            // With freq 2, the next day checked is the Sunday of the week after next.
            if (date.DayOfWeek == DayOfWeek.Saturday)
            {
                date = date.AddDays((freq - 1) * 7);
            }
            // The search starts the day after the old due date, and only dates after today
            // qualify.
            date = date.AddDays(1);
            if (weekdays.Contains(DayOfWeekToDays(date.DayOfWeek))
                && date > DateTime.Today)
            {
                return date;
            }
        }
    }

    private static Days DayOfWeekToDays(DayOfWeek d)
    {
        switch (d)
        {
            case DayOfWeek.Friday:
                return Days.Friday;

            case DayOfWeek.Monday:
                return Days.Monday;

            case DayOfWeek.Saturday:
                return Days.Saturday;

            case DayOfWeek.Sunday:
                return Days.Sunday;

            case DayOfWeek.Thursday:
                return Days.Thursday;

            case DayOfWeek.Tuesday:
                return Days.Tuesday;

            case DayOfWeek.Wednesday:
                return Days.Wednesday;
            default:
                return Days.Sunday;
        }
    }

    /// <summary>
    /// Example days: 1,2,3 *and* 32 which => 1,2,3 and last day of the month will be selected
    /// Freq 2 means every second month should the due date be selected
    /// </summary>
    /// <returns></returns>
    private static DateTime handleDaysOfMonth(Task task)
    {
        MonthDays days = new MonthDays(task.RepeatFreqAux);
        int freq = task.RepeatFreq;
        
        DateTime date = task.GetDateTimeLocal();

        // Search next day in days from the task's original due date
        while (true)
        {
            // On a month's last day, jump freq months ahead and restart at the 1st; otherwise step
            // one day. Example: Jan 30, freq 2 gives Jan 31, then Mar 31, which is reset to Mar 1.
            if (date.Day == DateTime.DaysInMonth(date.Year, date.Month))
            {
                // add frequency in months
                date = date.AddMonths(freq);
                date = new DateTime(date.Year, date.Month, 1);
            }
            else
            {
                date = date.AddDays(1);
            }

            if (date > DateTime.Today
                && days.Contains(date.Day))
            {
                return date;
            }
            // The last day of any month also counts when the set holds the special last-day value.
            if (date.Day == DateTime.DaysInMonth(date.Year, date.Month)
                && date > DateTime.Today
                && (days.Contains((int)DaysOfMonth.SPECIAL_LAST_DAY_OF_MONTH)))
            {
                return date;
            }
        }

    }

    /// <summary>
    /// Example: third Monday, then frequency must be the weekday (Monday) and freqAux must be 3.
    /// A freqAux of 5 selects the last such weekday of the month.
    /// </summary>
    /// <returns></returns>
    private static DateTime handleDaysEachMonth(Task task)
    {
        DateTime date = task.GetDateTimeLocal();
        // RepeatFreq holds a System.DayOfWeek value here, 0 being Sunday.
        DayOfWeek dow = (DayOfWeek)task.RepeatFreq;
       Debug.Log("haha "+dow);
        int n = task.RepeatFreqAux;

        while (true)
        {
            date = date.AddDays(1);
            // n is capped at 4 for the match. With n 5 the 4th weekday is found first and moved a
            // week on if that date stays in the month. Example: 4th Monday the 22nd gives the
            // 29th. As in the other rules, only dates after today qualify.
            int x = Math.Min((int)WeekOfMonth.Fourth, n);
            
            if (isNthDayOfMonth(date, dow, x))
            {
                if (n == (int)WeekOfMonth.Last)
                {
                    if (date.AddDays(7).Month == date.Month && date.AddDays(7) > DateTime.Today)
                    {
                        return date.AddDays(7);
                    }
                }
                if (date > DateTime.Today)
                {
                    return date;
                }
            }
        }
    }

    private static bool isNthDayOfMonth(DateTime date, DayOfWeek dow, int n)
    {
        int day = date.Day;
        return date.DayOfWeek == dow
            && (day-1)/7 == n-1;
    }
}
