using System;
using System.Collections.Generic;
using System.Linq;
using EpicWin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Support;

public class ListTests
{
    /// <summary>The to-do screen: its list built from the database, animations, sounds and ads.</summary>
    static GameObject TodoScene()
    {
        Touches();
        Sounds();
        Obj("Ads", null, typeof(AdManager));
        RowPrefab("taskPrefab", typeof(TaskControl), typeof(EpicnessControl));
        BarPrefab("dueDateBarPrefab", typeof(DueDateBarControl));
        var animations = Obj("Animations", null, typeof(Animator));
        Obj("LevelUp", animations, typeof(Animator), typeof(LevelUpAnimation)).SetActive(false);
        Obj("LootFound", animations, typeof(Animator), typeof(LootFoundAnimation)).SetActive(false);
        var list = Obj("Tasks", Obj("ScrollView", null, typeof(ScrollRect)));
        list.SetActive(false);
        // The list control is added while inactive so TaskHeight 2 and DueDateHeight 1 are set
        // before it starts; ten frames then run before the list is returned.
        var control = list.Add<TasksControl>();
        control.TaskHeight = 2;
        control.DueDateHeight = 1;
        list.SetActive(true);
        Host.Frames(10);
        return list;
    }

    static GameObject CompletedScene()
    {
        Touches();
        Sounds();
        Obj("Ads", null, typeof(AdManager));
        RowPrefab("completedTaskPrefab", typeof(CompletedTaskControl), typeof(CompletedEpicnessControl));
        BarPrefab("completedDueDateBarPrefab", typeof(CompletedDueDateBarControl));
        var scroll = Obj("ScrollView", null, typeof(ScrollRect), typeof(CompletedScrollView));
        var list = Obj("taskHolders", scroll);
        list.SetActive(false);
        var control = list.Add<CompletedTasksControl>();
        control.TaskHeight = 2;
        control.DueDateHeight = 1;
        list.SetActive(true);
        Host.Frames(10);
        return list;
    }

    /// <summary>The list's bars and rows, top to bottom, as shown.</summary>
    static string[] Listed(GameObject list)
    {
        // Children are sorted by y, highest first; a child with a TaskControl or
        // CompletedTaskControl is a row and shows its taskDescription, and anything else is a bar,
        // shown with a bar prefix from description/dueDateDescription.
        return list.transform.Cast<Transform>().OrderByDescending(t => t.position.y)
            .Select(t => (t.GetComponent<TaskControl>() != null || t.GetComponent<CompletedTaskControl>() != null ? "" : "bar ") + Shown(t.Find(t.Find("taskDescription") != null ? "taskDescription" : "description/dueDateDescription").gameObject))
            .ToArray();
    }

    static GameObject Row(GameObject list, string description)
    {
        // Bars have no taskDescription and are skipped; First throws if no row shows the text.
        return list.transform.Cast<Transform>().First(t => t.Find("taskDescription") != null && Shown(t.Find("taskDescription").gameObject) == description).gameObject;
    }

    [Fact]
    public void TheToDoListPutsABarBeforeEachDayAndOverdueFirst()
    {
        Launch();
        var today = DateTime.Today;
        // Tasks are inserted out of order to prove sorting, b at 9:00 before a at 8:00.
        NewTask("b", today.AddHours(9));
        NewTask("late", today.AddDays(-3));
        NewTask("a", today.AddHours(8));
        NewTask("c", today.AddDays(1));
        NewTask("done", today, complete: 1);
        NewTask("", today.AddDays(-1));
        var someday = AppStartControl.newTask(DateTime.MaxValue, "d", 100);
        TaskRepository.Insert(someday);

        var list = TodoScene();
        // Overdue tasks come first under one Overdue! bar, late (3 days ago) before the empty
        // description shown as Unnamed Task (1 day ago); then a bar per day with tasks in time
        // order, a before b; tasks due at DateTime.MaxValue go last under Due Some Day.... The
        // completed task done is not listed.
        Assert.Equal(new[] { "bar Overdue!", "late", "Unnamed Task", "bar " + today.GetShortDateForLocale(), "a", "b", "bar " + today.AddDays(1).GetShortDateForLocale(), "c", "bar Due Some Day...", "d" }, Listed(list));
        var markers = list.GetComponentsInChildren<DueDateBarControl>().Select(b => b.transform.Find("description/todayDescription").renderer.enabled);
        // Of the four bars only the second, today's, shows its today marker.
        Assert.Equal(new[] { false, true, false, false }, markers);
        // late, created without an epicness argument, shows the epicness_100 sprite.
        Assert.True(Row(list, "late").transform.Find("epicnessButton/epicness_100").renderer.enabled);
    }

    /// <summary>
    /// Launches, then sets the active hero's XP within the current level and its total XP and saves
    /// them before the scene reads them.
    /// </summary>
    static AvatarStat Ready(float levelXP, int totalXP)
    {
        var avatar = Launch();
        avatar.XP_Currentlevel_XP = levelXP;
        avatar.XP = totalXP;
        AvatarRepository.updateAvatar(avatar);
        return avatar;
    }

    /// <summary>
    /// Holds a finger on the rosette with Time.deltaTime fixed at 0.5: one Began, frames minus one
    /// Stationary touches, then Ended. Frames 1 sends only Began and Ended; frames 2 adds one
    /// Stationary.
    /// </summary>
    static void Hold(GameObject rosette, int frames)
    {
        Time.deltaTime = 0.5f;
        Touch(TouchPhase.Began, At(rosette));
        for (int i = 1; i < frames; i++) Touch(TouchPhase.Stationary, At(rosette));
        Touch(TouchPhase.Ended, At(rosette));
    }

    [Fact]
    public void HoldingTheRosetteCompletesTheTaskWithXPLootAndALevel()
    {
        // Ready(1400, 1500) plus the task's 300 gives 1700 XP in the level and 1800 in total; the
        // asserts below expect level 2 and a loot won.
        Ready(1400, 1500);
        var target = LootsAcquiredRepository.getNextLootOnTarget();
        var task = NewTask("fight", DateTime.Today, 300);
        task.QuestType = 2;
        // The GIVEN_PERIOD recurrence goes with fight being listed again under tomorrow's bar at
        // the end of the test.
        task.RecurranceRule = (int)Recurrance.GIVEN_PERIOD;
        TaskRepository.Save(task);
        var list = TodoScene();
        var rosette = Row(list, "fight").transform.Find("epicnessButton").gameObject;

        // Pressing the rosette starts the fight loop at once; one Stationary touch and then Ended
        // completes the task, where AShortHoldCompletesNothing shows Began then Ended alone does
        // not.
        Time.deltaTime = 0.5f;
        Touch(TouchPhase.Began, At(rosette));
        Assert.True(FightLoopPlaying());
        Touch(TouchPhase.Stationary, At(rosette));
        Touch(TouchPhase.Ended, At(rosette));

        Assert.Equal(1, TaskRepository.GetTask(task.Quest_Id).Complete);
        var hero = AvatarRepository.GetActiveAvatar();
        // 1500 + 300 = 1800 total XP, level 2, and 300 Stamina XP because QuestType is 2.
        Assert.Equal(new object[] { 1800, 2, 300f }, new object[] { hero.XP, hero.XP_Currentlevel, hero.Stamina_Currentlevel_XP });
        // loot_ID holds the file name minus its first four characters, e.g. loot071 gives 071.
        Assert.Equal(LootsRepository.GetLoot(target.Loot_ID).FileName.Substring(4), VariablesPassing.loot_ID);
        Assert.True(VariablesPassing.new_loot_acquired);
        var levelUp = GameObject.Find("Animations/LevelUp");
        Assert.True(levelUp.GetComponent<Animator>().GetBool("Move"));
        // With a level and a loot together, LevelUp plays and marks the loot as pending, so
        // LootFound stays inactive and GameObject.Find returns null for it.
        Assert.True(levelUp.GetComponent<LevelUpAnimation>().LootFoundPending);
        Assert.Null(GameObject.Find("Animations/LootFound"));
        Assert.False(FightLoopPlaying());
        // Either of the two fight-end sounds is accepted.
        Assert.True(Playing("EW_fightend1") || Playing("EW_fightend2"));
        Assert.True(Playing("EW_suckup") && Playing("EW_levelup") && !Playing("EW_lootfound"));
        // After one more frame, fight is listed again under tomorrow's bar.
        Host.Frame();
        Assert.Equal(new[] { "bar " + DateTime.Today.AddDays(1).GetShortDateForLocale(), "fight" }, Listed(list));
    }

    [Fact]
    public void LootWithoutALevelShowsLootFound()
    {
        // 0 + 300 XP stays below a level while 1800 total XP still reaches the loot target, so
        // only LootFound plays.
        Ready(0, 1500);
        var list = TodoScene();
        // The task is added after the scene is built, so StartCoroutineOn reloads the list to show
        // it before the hold.
        NewTask("fight", DateTime.Today, 300);
        StartCoroutineOn(list);
        Hold(Row(list, "fight").transform.Find("epicnessButton").gameObject, 2);
        Assert.Null(GameObject.Find("Animations/LevelUp"));
        Assert.True(GameObject.Find("Animations/LootFound").GetComponent<Animator>().GetBool("Move"));
        Assert.True(Playing("EW_lootfound"));
    }

    /// <summary>
    /// Starts the list's RefreshFromDB coroutine and runs one frame so the list reloads its rows
    /// from the database.
    /// </summary>
    static void StartCoroutineOn(GameObject list)
    {
        var control = list.GetComponent<TasksControl>();
        control.StartCoroutine(control.RefreshFromDB());
        Host.Frame();
    }

    [Fact]
    public void AShortHoldCompletesNothing()
    {
        Ready(1400, 1500);
        NewTask("fight", DateTime.Today, 300);
        var list = TodoScene();
        // A one-frame hold sends only Began and Ended: nothing completes, the fight loop is
        // stopped, XP stays at 1500 and no loot is recorded.
        Hold(Row(list, "fight").transform.Find("epicnessButton").gameObject, 1);
        Assert.Empty(TaskRepository.GetCompletedTasks());
        Assert.False(FightLoopPlaying());
        Assert.Equal(0, AvatarRepository.GetActiveAvatar().XP - 1500);
        Assert.Null(VariablesPassing.loot_ID);
    }

    [Fact]
    public void SwipingLeftThenTappingDeleteRemovesAToDoRowAndTouchingElsewhereCancels()
    {
        Launch();
        NewTask("keep", DateTime.Today);
        NewTask("drop", DateTime.Today);
        var list = TodoScene();
        var row = Row(list, "drop");
        // A left swipe of 60 starts the delete animation without opening the editor.
        Swipe(row, -60);
        Assert.True(row.GetComponent<Animator>().GetBool("isDeleting"));
        Assert.Equal(string.Empty, Application.loadedLevelName);
        // A touch far from any row, at (5000, 5000), cancels the pending delete.
        Touch(TouchPhase.Began, new Vector2(5000, 5000));
        Touch(TouchPhase.Ended, new Vector2(5000, 5000));
        Assert.False(row.GetComponent<Animator>().GetBool("isDeleting"));
        Swipe(row, -60);
        Tap(row.transform.Find("deleteButton").gameObject);
        Assert.Equal(new[] { "keep" }, TaskRepository.GetTasksAsList().Select(t => t.Description));
        Assert.True(Playing("EW_delete"));
        Assert.Equal(new[] { "bar " + DateTime.Today.GetShortDateForLocale(), "keep" }, Listed(list));
        // A right swipe, here starting on the rosette, does not start deleting.
        Swipe(Row(list, "keep").transform.Find("epicnessButton").gameObject, 60);
        Assert.False(Row(list, "keep").GetComponent<Animator>().GetBool("isDeleting"));
    }

    [Fact]
    public void TappingAToDoRowOpensItInTheEditorAndScrollingOpensNothing()
    {
        Launch();
        var task = NewTask("edit me", DateTime.Today);
        var list = TodoScene();
        var row = Row(list, "edit me");
        // Vertical drags of 60 up and down count as scrolling, so no scene loads; only the plain
        // tap after them opens EditTask with this task.
        foreach (var dy in new[] { 60, -60 })
        {
            Touch(TouchPhase.Began, At(row));
            Touch(TouchPhase.Moved, new Vector2(At(row).x, At(row).y + dy));
            Touch(TouchPhase.Ended, At(row));
            Assert.Equal(string.Empty, Application.loadedLevelName);
        }
        Tap(row);
        Assert.Equal("EditTask", Application.loadedLevelName);
        Assert.Equal(task.Quest_Id, EditTaskControl.CurrentTask.Quest_Id);
    }

    [Fact]
    public void TheCompletedListShowsNewestDayFirstAndOpensASelectedRow()
    {
        Launch();
        var day = new DateTime(2026, 3, 4);
        NewTask("one", day, 200, complete: 1);
        NewTask("two", day.AddHours(1), 75, complete: 1);
        NewTask("three", day.AddDays(2), complete: 1);
        NewTask("todo", day);
        var someday = AppStartControl.newTask(DateTime.MaxValue, "someday", 100);
        someday.Complete = 1;
        TaskRepository.Insert(someday);
        var list = CompletedScene();
        Assert.Equal(new[] { "bar Due Some Day...", "someday", "bar Due: " + day.AddDays(2).GetShortDateForLocale(), "three", "bar Due: " + day.GetShortDateForLocale(), "one", "two" }, Listed(list));
        // Epicness 200 enables only the epicness_200 sprite, and 75 on the next row enables
        // epicness_100.
        Assert.Equal(new[] { "epicness_200" }, Row(list, "one").transform.Find("epicnessButton").GetComponentsInChildren<SpriteRenderer>().Where(r => r.enabled).Select(r => r.name));
        Assert.True(Row(list, "two").transform.Find("epicnessButton/epicness_100").renderer.enabled);

        var row = Row(list, "two");
        var animator = row.GetComponent<Animator>();
        var scroll = GameObject.Find("ScrollView").GetComponent<ScrollRect>();
        // Holding the row sets taskPressed and turns vertical scrolling off, and releasing it
        // turns scrolling back on.
        Touch(TouchPhase.Began, At(row));
        Touch(TouchPhase.Stationary, At(row));
        Assert.True(animator.GetBool("taskPressed"));
        Assert.False(scroll.vertical);
        // Forces the Selected animation state before release; the release then loads
        // CompletedEditTask with this row's task.
        animator.Play("Selected");
        Touch(TouchPhase.Ended, At(row));
        Assert.Equal("CompletedEditTask", Application.loadedLevelName);
        Assert.Equal("two", EditTaskControl.CurrentTask.Description);
        Assert.True(scroll.vertical);
    }

    [Fact]
    public void DraggingTheCompletedListPastItsThresholdMarksRowsScrolling()
    {
        Launch();
        NewTask("one", DateTime.Today, complete: 1);
        var list = CompletedScene();
        var view = GameObject.Find("ScrollView").GetComponent<CompletedScrollView>();
        var animator = Row(list, "one").GetComponent<Animator>();
        // A drag with delta (1, 1) leaves rows unmarked, a following one with (2, 0) marks them
        // scrolling, and ending the drag clears the mark.
        view.OnDrag(new PointerEventData { delta = new Vector2(1, 1) });
        Assert.False(animator.GetBool("isScrolling"));
        view.OnDrag(new PointerEventData { delta = new Vector2(2, 0) });
        Assert.True(animator.GetBool("isScrolling"));
        view.OnEndDrag(new PointerEventData());
        Assert.False(animator.GetBool("isScrolling"));
    }

    [Fact]
    public void SwipingLeftThenTappingDeleteRemovesACompletedRowAndTouchingElsewhereCancels()
    {
        Launch();
        NewTask("done", DateTime.Today, complete: 1);
        NewTask("gone", DateTime.Today, complete: 1);
        var list = CompletedScene();
        var row = Row(list, "gone");
        // On the completed list, a left swipe that starts on the rosette also starts deleting.
        Swipe(row.transform.Find("epicnessButton").gameObject, -60);
        Assert.True(row.GetComponent<Animator>().GetBool("isDeleting"));
        Touch(TouchPhase.Began, new Vector2(5000, 5000));
        Touch(TouchPhase.Ended, new Vector2(5000, 5000));
        Assert.False(row.GetComponent<Animator>().GetBool("isDeleting"));
        Swipe(row, -60);
        Tap(row.transform.Find("deleteButton").gameObject);
        Assert.Equal(new[] { "done" }, TaskRepository.GetCompletedTasks().Select(t => t.Description));
        Assert.Equal(new[] { "bar Due: " + DateTime.Today.GetShortDateForLocale(), "done" }, Listed(list));
    }

    /// <summary>
    /// Records, in order, every touch message it receives, plus each global touch-begins call with
    /// the touched object's name or none.
    /// </summary>
    class Recorder : MonoBehaviour, IGlobalTouchListener
    {
        public readonly List<string> heard = new List<string>();
        void OnTouchBegins() { heard.Add("begins"); }
        void OnTouch() { heard.Add("touch"); }
        void OnTouchEnds() { heard.Add("ends"); }
        void OnTouchUp() { heard.Add("up"); }
        void OnSwipeLeft() { heard.Add("left"); }
        void OnSwipeRight() { heard.Add("right"); }
        public void OnGlobalTouchBegins(GameObject objectTouched) { heard.Add("global " + (objectTouched == null ? "none" : objectTouched.name)); }
    }

    [Fact]
    public void TouchControlSendsTouchesToTheObjectUnderTheFinger()
    {
        Fresh();
        Touches();
        var target = Touchable("target", null, 0, 0, 0, typeof(Recorder)).GetComponent<Recorder>();
        var listener = Obj("listener", null, typeof(Recorder)).GetComponent<Recorder>();
        TouchControl.AddGlobalTouchListener(listener);
        var on = new Vector2(0, 0);
        var off = new Vector2(300, 300);

        Touch(TouchPhase.Began, on);
        Touch(TouchPhase.Stationary, on);
        Touch(TouchPhase.Ended, on);
        // A touch that starts and ends on the target gets begins, touch, ends and up; one that
        // ends off the target, with no Stationary in between, gets only begins and ends.
        Assert.Equal(new[] { "begins", "touch", "ends", "up" }, target.heard);
        target.heard.Clear();
        Touch(TouchPhase.Began, on);
        Touch(TouchPhase.Ended, off);
        Assert.Equal(new[] { "begins", "ends" }, target.heard);
        target.heard.Clear();
        Touch(TouchPhase.Began, on);
        // Moving to x = 40 and then to x = -51 gives two touch events and a left swipe on the
        // second move; Swipe by 60 gives a right swipe and no up.
        Touch(TouchPhase.Moved, new Vector2(40, 0));
        Touch(TouchPhase.Moved, new Vector2(-51, 0));
        Touch(TouchPhase.Ended, on);
        Swipe(target.gameObject, 60);
        Assert.Equal(new[] { "begins", "touch", "touch", "left", "ends", "up", "begins", "touch", "right", "ends" }, target.heard);
        Touch(TouchPhase.Began, off);
        Input.SetTouches(new UnityEngine.Touch { fingerId = 1, position = on, phase = TouchPhase.Began }, new UnityEngine.Touch { fingerId = 2, position = off, phase = TouchPhase.Began });
        Host.Frame();
        // The global listener hears each Began: four on the target, one off it as none, then the
        // two fingers of one frame as target and none.
        Assert.Equal(new[] { "global target", "global target", "global target", "global target", "global none", "global target", "global none" }, listener.heard);
    }
}
