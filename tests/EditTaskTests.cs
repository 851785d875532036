using System;
using System.Linq;
using EpicWin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class EditTaskTests
{
    /// <summary>
    /// Indexed in identifier order: entry i gets Feat.identifier i + 1, so tapping "3-intellect"
    /// later must save QuestType 3.
    /// </summary>
    static readonly string[] FeatNames = { "1-strength", "2-stamina", "3-intellect", "4-social", "5-spirit" };

    /// <summary>The EditTask scene, its controls started on the task being edited.</summary>
    static void EditTaskScene()
    {
        Touches();
        Obj("Ads", null, typeof(AdManager));
        var root = Obj("EditTask");
        // While the root is inactive, nothing below it is Live, so AddComponent gives no behaviour
        // its Awake before its sibling objects exist; SetActive(true) at the end then wakes the
        // whole tree in one pass.
        root.SetActive(false);
        root.Add<EditTaskControl>();
        Obj("input", root, typeof(InputField), typeof(InputArea));
        var picker = Touchable("epicness", root, 0, 5, 0, typeof(EpicnessPicker));
        Obj("epicnessPicker", picker);
        Rosettes(Obj("epicness", picker));
        var feats = Obj("feats", root, typeof(Feats));
        for (int i = 0; i < 5; i++)
        {
            var feat = Touchable(FeatNames[i], feats, 2 * i, 8);
            feat.Add<Feat>().identifier = i + 1;
            Obj("feat_chosen", feat, typeof(SpriteRenderer));
        }
        Obj("title", feats, typeof(TextMesh));
        Touchable("dueDate", root, 0, 10, 0, typeof(Text), typeof(DueDateSelector));
        var alarm = Touchable("alarm", root, 4, 10, 0, typeof(AlarmSelector));
        Obj("alarm_no", alarm, typeof(SpriteRenderer));
        Obj("alarm_yes", alarm, typeof(SpriteRenderer));
        Obj("Text", Touchable("Canvas", alarm, 6, 10, 0, typeof(DueTimeSelector)), typeof(Text));
        Obj("recurrenceText", Obj("input_field", Obj("repeat", root, typeof(RepeatSelector))), typeof(TextMesh));
        Touchable("ok", root, 0, 12, 0, typeof(OKButton));
        Touchable("add", root, 2, 12, 0, typeof(AddButton));
        root.SetActive(true);
        // This one frame runs Start and then Update on every behaviour, so the controls already
        // show the edited task when the assertions read them.
        Host.Frame();
    }

    static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>
    /// The date dialog's listener is the third argument of the most recent recorded setButton call,
    /// so each Tap on dueDate must come before this is read.
    /// </summary>
    static AndroidJavaProxy DateDialogCallback() { return (AndroidJavaProxy)AndroidJavaObject.CallsTo("setButton").Last().args[2]; }

    [Fact]
    public void EditingATaskSavesItAndSetsOrCancelsItsAlarm()
    {
        Launch();
        var task = NewTask("Slay", new DateTime(2030, 1, 2));
        EditTaskControl.SetTask(TaskRepository.GetTask(task.Quest_Id), false);
        EditTaskScene();
        Assert.Equal("Slay", Find("input").GetComponent<InputField>().text);
        Assert.Equal(new DateTime(2030, 1, 2).GetShortDateForLocale(), Shown(Find("dueDate")));
        Assert.Equal("No Alarm", Shown(Find("Canvas/Text")));
        Assert.True(Find("epicness/epicness_100").renderer.enabled);
        Assert.True(Find("1-strength/feat_chosen").renderer.enabled);
        Assert.Equal("Never", Shown(Find("recurrenceText")));

        Tap(Find("dueDate"));
        var dialog = new AndroidJavaObject("picked date");
        dialog.SetAnswer("getYear", 2031);
        // Month answers are zero-based here: 1 is shown as February at the assertion below and is
        // passed back unchanged as 1 in the setAlarm arguments.
        dialog.SetAnswer("getMonthOfYear", 1);
        dialog.SetAnswer("getDayOfMonth", 14);
        // -1 is Android's positive dialog button, so this accepts the picked date; the later call
        // with -2, the negative button, clears it.
        DateDialogCallback().Invoke("onClick", new object[] { dialog, -1 });
        Host.Frame();
        Assert.Equal(new DateTime(2031, 2, 14).GetShortDateForLocale(), Shown(Find("dueDate")));

        Tap(Find("Canvas"));
        var timeCallback = (AndroidJavaProxy)AndroidJavaObject.CallsTo("show").Last().target.constructorArgs[1];
        // The arguments follow Android's onTimeSet(view, hourOfDay, minute), so 9 and 5 must be
        // shown as "9:05".
        timeCallback.Invoke("onTimeSet", new object[] { null, 9, 5 });
        Host.Frame();
        Assert.Equal("9:05", Shown(Find("Canvas/Text")));

        Find("input").GetComponent<InputField>().onEndEdit.Invoke("Slay the dragon");
        Tap(Find("3-intellect"));
        Assert.Equal("This quest is a feat of: Intellect", Shown(Find("feats/title")));
        var center = At(Find("epicness"));
        // A drag of 100 pixels to the right from the picker's centre moves the epicness from 100
        // to 250.
        Touch(TouchPhase.Began, center);
        Touch(TouchPhase.Moved, new Vector2(center.x + 100, center.y));
        Touch(TouchPhase.Ended, new Vector2(center.x + 100, center.y));
        Assert.True(Find("epicness/epicness_250").renderer.enabled);
        Tap(Find("ok"));

        var saved = TaskRepository.GetTask(task.Quest_Id);
        Assert.Equal("Slay the dragon", saved.Description);
        Assert.Equal(new object[] { 3, 250f, true }, new object[] { saved.QuestType, saved.Epicness, saved.HasAlarm });
        Assert.Equal(new DateTime(2031, 2, 14, 9, 5, 0), saved.GetDateTimeLocal());
        Assert.Equal(new object[] { 2031, 1, 14, 9, 5, "Slay the dragon", task.Quest_Id }, AndroidJavaObject.CallsTo("setAlarm").Single().args);
        // OK only requests MainMenu; the Frame that follows ends the frame, and EndFrame removes
        // the old root objects, so the next EditTaskScene leaves no duplicate names for Find to
        // hit.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Host.Frame();

        EditTaskControl.SetTask(saved, false);
        EditTaskScene();
        Assert.Equal("9:05", Shown(Find("Canvas/Text")));
        // With a due date kept, tapping alarm turns the alarm off and the time label falls back to
        // "No Alarm".
        Tap(Find("alarm"));
        Assert.Equal("No Alarm", Shown(Find("Canvas/Text")));
        Tap(Find("dueDate"));
        DateDialogCallback().Invoke("onClick", new object[] { new AndroidJavaObject("cancelled"), -2 });
        Host.Frame();
        Assert.Equal("No Due Date", Shown(Find("dueDate")));
        // After the due date is cleared, every collider under alarm is disabled, so the alarm can
        // no longer be tapped.
        Assert.All(Find("alarm").GetComponentsInChildren<BoxCollider>(), c => Assert.False(c.enabled));
        Tap(Find("ok"));
        saved = TaskRepository.GetTask(task.Quest_Id);
        Assert.False(saved.HasAlarm);
        // A task with no due date is stored with DateTime.MaxValue as its date.
        Assert.Equal(DateTime.MaxValue.Date, saved.GetDateTimeLocal().Date);
        Assert.Equal(new object[] { task.Quest_Id, "Slay the dragon" }, AndroidJavaObject.CallsTo("cancelAlarm").Single().args);
    }

    [Fact]
    public void AddButtonSavesTheEditedTaskAndOpensANewOneThatOKInserts()
    {
        Launch();
        var task = NewTask("Old", DateTime.Today.AddDays(3));
        EditTaskControl.SetTask(TaskRepository.GetTask(task.Quest_Id), false);
        EditTaskScene();
        Find("input").GetComponent<InputField>().onEndEdit.Invoke("Changed");
        // Add saves the pending edit to the open task, then loads EditTask again with a new
        // current task due today.
        Tap(Find("add"));
        Assert.Equal("Changed", TaskRepository.GetTask(task.Quest_Id).Description);
        Assert.Equal("EditTask", Application.loadedLevelName);
        Assert.Equal(DateTime.Today, EditTaskControl.CurrentTask.GetDateTimeLocal().Date);

        EditTaskScene();
        Assert.Equal(string.Empty, Find("input").GetComponent<InputField>().text);
        Tap(Find("ok"));
        var added = TaskRepository.GetTasksAsList().First();
        Assert.NotEqual(task.Quest_Id, added.Quest_Id);
        Assert.Equal(string.Empty, added.Description);
        Assert.Equal(2, TaskRepository.GetTasksAsList().Count());
    }

    [Fact]
    public void DoAgainMakesACopyDueTodayThatOKInserts()
    {
        Launch();
        var done = NewTask("Run", DateTime.Today.AddDays(-5), 200, complete: 1);
        done.QuestType = 2;
        TaskRepository.Save(done);
        EditTaskControl.SetTask(done, false);
        Touches();
        // The DoAgainButton stands alone on a fresh object, outside any EditTask scene, because
        // the tap only has to copy the task and load EditTask.
        Touchable("doAgain", null, 0, 0, 0, typeof(DoAgainButton));
        Tap(Find("doAgain"));
        Assert.Equal("EditTask", Application.loadedLevelName);

        EditTaskScene();
        Tap(Find("ok"));
        var copy = TaskRepository.GetTasksAsList().Single();
        // The copy keeps description, epicness and quest type, but both Complete and Repeated
        // start again at 0.
        Assert.Equal(new object[] { "Run", 200f, 2, 0, 0 }, new object[] { copy.Description, copy.Epicness, copy.QuestType, copy.Complete, copy.Repeated });
        Assert.Equal(DateTime.Today, copy.GetDateTimeLocal().Date);
        // The completed original is kept as the single completed task.
        Assert.Single(TaskRepository.GetCompletedTasks());
    }
}
