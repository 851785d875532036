/*
 * Tests loot: winning the next loot target, XP and trait gains, the loot panel that slides in when
 * a loot icon is tapped, LootsRepository's own target track, and quest statistics. Win completes a
 * task and raises XP past the target so reachedNextLoot hands out the loot. LootScene builds the
 * loot screen around one icon whose SlideLootPanelIn opens the panel. QuestDatabase is tested on
 * its own, from Fresh() rather than Launch().
 */
using System;
using System.Linq;
using EpicWin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class LootTests
{
    /// <summary>
    /// The sharing controls; LootScene gives each L, plain and R buttons plus a Text, and all of
    /// them must be disabled for a loot not yet won.
    /// </summary>
    static readonly string[] Sharing = { "facebookIcon", "facebookLogout", "gPlusIcon" };

    /// <summary>The loot screen: its loot icon, the closed panel and the controls it hides.</summary>
    static GameObject LootScene(string lootID)
    {
        Touches();
        RowPrefab("taskPrefab", typeof(TaskControl), typeof(EpicnessControl));
        var scroll = Obj("ScrollView", null, typeof(ScrollRect));
        var panel = Obj("LootPanel", scroll);
        var card = Obj("lootItemofInterest", panel, typeof(Image));
        Obj("lootcount", card, typeof(TextMesh), typeof(MeshRenderer));
        Obj("lootcircle", card, typeof(SpriteRenderer));
        foreach (var name in new[] { "LootNameText", "LootDesText", "AwardedFor", "ShareThis" }) Obj(name, panel, typeof(Text));
        foreach (var name in Sharing)
        {
            foreach (var side in new[] { "L", "", "R" }) Obj(name + side, panel, typeof(Button));
            Obj(name + "Text", panel, typeof(Text), typeof(Button));
        }
        panel.SetActive(false);
        Obj("Panel");
        Obj("Lootswitch");
        Obj("DoneButton", null, typeof(Image));
        Obj("doneButtonText", null, typeof(Text));
        // The icon is named loot<id>(Clone), sits at (3, 3), has a sprite, and gets its
        // SlideLootPanelIn wired while inactive.
        var icon = Touchable("loot" + lootID + "(Clone)", null, 3, 3, 0, typeof(SpriteRenderer));
        icon.GetComponent<SpriteRenderer>().sprite = new Sprite();
        icon.SetActive(false);
        var slide = icon.Add<SlideLootPanelIn>();
        slide.lootID = lootID;
        slide.lootPanel = panel;
        slide.scrollViewObject = scroll;
        slide.goldText = Obj("goldText");
        slide.milesText = Obj("milesText");
        slide.lootIcon = icon;
        icon.SetActive(true);
        return icon;
    }

    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    /// <summary>
    /// Wins the current loot target with a completed task: at the hero's current XP reachedNextLoot
    /// returns an empty string, and after XP is set to Miles * 50 + 1 (e.g. Miles 7 gives 351) it
    /// returns the loot's file name minus its first four characters. Single requires exactly one
    /// acquired record for that loot.
    /// </summary>
    static LootAcquired Win(string description)
    {
        var task = NewTask(description, DateTime.Today, complete: 1);
        var target = LootsAcquiredRepository.getNextLootOnTarget();
        Assert.Equal(string.Empty, LootsAcquiredRepository.reachedNextLoot(task, description, 100));
        var hero = AvatarRepository.GetActiveAvatar();
        hero.XP = (int)(target.Miles * 50) + 1;
        AvatarRepository.updateAvatar(hero);
        Assert.Equal(LootsRepository.GetLoot(target.Loot_ID).FileName.Substring(4), LootsAcquiredRepository.reachedNextLoot(task, description, 100));
        return LootsAcquiredRepository.getAcquiredLoot(target.Loot_ID).Single();
    }

    [Fact]
    public void ReachingTheTargetWinsTheLootAndMakesANewTarget()
    {
        Launch();
        LootAcquired won = null;
        // Run under Tokyo time, the acquired date must still equal the local today in that zone.
        InZone("Asia/Tokyo", () =>
        {
            won = Win("slay");
            Assert.Equal(DateTime.Today, won.GetDateAsDateTime());
        });
        Assert.True(LootsAcquiredRepository.isAcquired(won.Loot_ID));
        Assert.Equal("slay", won.QuestDesc);
        // Two acquired loots, the one seeded at first launch and the one just won; the new target
        // lies farther out.
        Assert.Equal(2, LootsAcquiredRepository.getAcquiredLoots().Count());
        Assert.True(LootsAcquiredRepository.getNextLootOnTarget().Miles > won.Miles);
    }

    [Fact]
    public void AddExpRaisesTheLevelAndTheTraitOfTheQuestType()
    {
        Launch();
        // 120.5 XP of type 3 and 1400 of type 1 give 1520 total XP (1520.5 as an int). Level 2
        // with 20.5 left is 1520.5 - 1500; Intellect holds 120.5, and Strength holds 1400 at level
        // 0.
        AvatarRepository.addExp(120.5f, 3);
        AvatarRepository.addExp(1400, 1);
        var hero = AvatarRepository.GetActiveAvatar();
        Assert.Equal(new object[] { 1520, 2, 20.5f, 120.5f, 0, 1400f }, new object[] { hero.XP, hero.XP_Currentlevel, hero.XP_Currentlevel_XP, hero.Intellect_Currentlevel_XP, hero.Strength_Currentlevel, hero.Strength_Currentlevel_XP });
        // 200 more of type 1 takes Strength to 1600, expected as level 1 with 100 left; type 9
        // adds 50 to total XP (1770) but nothing to Stamina, Social or Spirit.
        AvatarRepository.addExp(200, 1);
        AvatarRepository.addExp(50, 9);
        hero = AvatarRepository.GetActiveAvatar();
        Assert.Equal(new object[] { 1770, 1, 100f, 0f, 0f, 0f }, new object[] { hero.XP, hero.Strength_Currentlevel, hero.Strength_Currentlevel_XP, hero.Stamina_Currentlevel_XP, hero.Social_Currentlevel_XP, hero.Spirit_Currentlevel_XP });
    }

    [Fact]
    public void TappingAWonLootOpensThePanelWithTheTasksItWasAwardedFor()
    {
        Launch();
        var won = Win("slay the dragon");
        // A second acquired record for the same loot, with a quest id that has no task, makes the
        // count show 2 while the awarded-for list still shows only the real task.
        using (var db = Db()) db.Insert(new LootAcquired { Loot_ID = won.Loot_ID, Quest_ID = 9999, Date = won.Date });
        var id = LootsRepository.GetLoot(won.Loot_ID).FileName.Substring(4);
        var icon = LootScene(id);
        var at = At(icon);
        Touch(TouchPhase.Began, at);
        // A 30-unit sideways drag over the icon is not a tap and leaves the panel closed.
        Touch(TouchPhase.Ended, new Vector2(at.x + 30, at.y));
        Assert.Null(GameObject.Find("LootPanel"));

        Tap(icon);
        var loot = LootsRepository.GetLoot(won.Loot_ID);
        Assert.Equal(new[] { loot.Name, loot.Desc, "2" }, new[] { Text("LootNameText"), Text("LootDesText"), Shown(GameObject.Find("lootcount")) });
        Assert.Equal(new[] { "slay the dragon" }, GameObject.Find("LootPanel").GetComponentsInChildren<TaskControl>().Select(t => Shown(t.transform.Find("taskDescription").gameObject)));
        Assert.NotNull(GameObject.Find("completedTask0"));
        Assert.True(GameObject.Find("lootcount").GetComponent<MeshRenderer>().enabled);
        // Opening the panel hides Panel, goldText and Lootswitch, stops the scroll view from
        // scrolling and shows the Done button.
        Assert.Null(GameObject.Find("Panel"));
        Assert.Null(GameObject.Find("goldText"));
        Assert.Null(GameObject.Find("Lootswitch"));
        Assert.False(GameObject.Find("ScrollView").GetComponent<ScrollRect>().enabled);
        Assert.True(GameObject.Find("DoneButton").GetComponent<Image>().enabled);
        Assert.Equal(id, VariablesPassing.loot_ID);
        Assert.Equal(2, VariablesPassing.lootPanelNumberOfTasks);
    }

    [Fact]
    public void ALootNotYetWonShowsNoNameAndTurnsSharingOff()
    {
        Launch();
        // An id the test expects to be unwon.
        var icon = LootScene("005");
        Tap(icon);
        Assert.Equal(new[] { "????????", "Keep going!", "Can't Share" }, new[] { Text("LootNameText"), Text("LootDesText"), Text("ShareThis") });
        Assert.False(GameObject.Find("AwardedFor").GetComponent<Text>().enabled);
        // Every sharing button, side buttons and texts included, is disabled, and the loot count
        // is hidden.
        Assert.All(Sharing.SelectMany(n => new[] { n + "L", n, n + "R", n + "Text" }), n => Assert.False(GameObject.Find(n).GetComponent<Button>().enabled));
        Assert.False(GameObject.Find("lootcount").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void GainLootSlideInOpensThePanelForTheLootJustFound()
    {
        Launch();
        var won = Win("run");
        VariablesPassing.loot_ID = LootsRepository.GetLoot(won.Loot_ID).FileName.Substring(4);
        LootScene("000");
        // The icon is renamed with the found loot's id in LootScene's naming, and the panel text
        // is checked right after StartCoroutine with no frame in between.
        GameObject.Find("loot000(Clone)").name = "loot" + VariablesPassing.loot_ID + "(Clone)";
        var slide = Obj("gain", null, typeof(SlideLootPanelIn)).GetComponent<SlideLootPanelIn>();
        slide.StartCoroutine(slide.GainLootSlideIn());
        Assert.Equal(LootsRepository.GetLoot(won.Loot_ID).Name, Text("LootNameText"));
        Assert.Null(GameObject.Find("milesText"));
    }

    [Fact]
    public void ScrollingKeepsThePanelBetweenZeroAndItsLimit()
    {
        Fresh();
        var slide = Obj("slide", null, typeof(SlideLootPanelIn)).GetComponent<SlideLootPanelIn>();
        VariablesPassing.lootPanel = Obj("LootPanel");
        VariablesPassing.lootPanelNumberOfTasks = 5;
        var panel = VariablesPassing.lootPanel.transform;
        panel.position = new Vector3(0, -1, 0);
        // ScrollValueChange clamps the panel's y: -1 rises to 0, 10 falls to 4.4 with five tasks,
        // and with one task the limit is 0.
        slide.ScrollValueChange(new Vector2());
        Assert.Equal(0, panel.position.y);
        panel.position = new Vector3(0, 10, 0);
        slide.ScrollValueChange(new Vector2());
        Assert.Equal(4.4f, panel.position.y, 4);
        VariablesPassing.lootPanelNumberOfTasks = 1;
        slide.ScrollValueChange(new Vector2());
        Assert.Equal(0, panel.position.y);
    }

    [Fact]
    public void TheOlderLootTrackPlacesAndWinsLoots()
    {
        Launch();
        // setInitialLootOnTarget(120) places a loot at Miles 7, leaving 153 wild loots, one fewer
        // than the 154 seeded.
        LootsRepository.setInitialLootOnTarget(120);
        Assert.Equal(7, LootsRepository.GetNextLootOnTarget().Miles);
        Assert.Equal(153, LootsRepository.GetWildLoots().Count());
        // 7 miles, equal to the target, does not win; 8 wins it, records the quest description and
        // epicness, and places a new target between 9.6 and 14.4 miles, leaving 152 wild loots.
        Assert.False(LootsRepository.CalcNextLoot(7, "slay", 150));
        var first = LootsRepository.GetNextLootOnTarget();
        Assert.True(LootsRepository.CalcNextLoot(8, "slay", 150));
        var acquired = LootsRepository.GetAcquiredLoots().Single();
        Assert.Equal(new object[] { first.ID, "slay", 150 }, new object[] { acquired.ID, acquired.QuestDesc, acquired.Epicness });
        Assert.InRange(LootsRepository.GetNextLootOnTarget().Miles, 9.6f, 14.4f);
        Assert.Equal(152, LootsRepository.GetWildLoots().Count());
    }

    [Fact]
    public void QuestStatsAndUsageCountsReadTheQuestTable()
    {
        Fresh();
        // Fresh() leaves no tasks here, as the final count of 2 shows, so every count comes from
        // the tasks below.
        var quests = new QuestDatabase(Application.persistentDataPath + "/db.dat");
        for (int i = 0; i < 13; i++) NewTask("done", DateTime.Today, 100, complete: 1);
        NewTask("todo", DateTime.Today, 500);
        var stat = NewTask("intellect", DateTime.Today, 50, complete: 1);
        stat.QuestType = 3;
        TaskRepository.Save(stat);
        // Scores sum the epicness of completed tasks per quest type: 13 × 100 = 1300 for type 1
        // and 50 for type 3; the unfinished 500 is not counted.
        Assert.Equal(new[] { "1:1300", "3:50" }, quests.GetProfileStats().OrderBy(s => s.QuestType).Select(s => s.QuestType + ":" + s.Score));
        // With 15 tasks, 14 of them done, initial usage is not yet exceeded but happy usage is; a
        // 16th task tips initial usage, and deleting one completed task, leaving 13 done, drops
        // happy usage.
        Assert.False(quests.ExceedInitialUsage());
        Assert.True(quests.ExceedHappyUsage());
        NewTask("todo", DateTime.Today);
        Assert.True(quests.ExceedInitialUsage());
        TaskRepository.Delete(stat);
        Assert.False(quests.ExceedHappyUsage());
        // Deleting all completed quests leaves only the two unfinished tasks.
        TaskRepository.DeleteAllCompletedQuests();
        Assert.Empty(TaskRepository.GetCompletedTasks());
        Assert.Equal(2, TaskRepository.GetTasks().Count());
    }
}
