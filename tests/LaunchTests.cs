/*
 * Tests the first launch and the screens right after it: seeding of the database, the
 * choose-a-hero menu and the header that shows the active hero. Each test begins from Fresh() or
 * Launch(), builds its scene objects by hand with Obj and Touchable, then drives them with
 * Host.Frame and taps. Objects get their components while inactive and are activated afterwards,
 * so components start with their fields already set. Screen.width and the VariablesPassing fields
 * are static and shared by every test, and one test sets Screen.width back when it is done.
 */
using System;
using System.Linq;
using EpicWin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class LaunchTests
{
    /// <summary>
    /// Creates the AppStart object with its control and runs one frame, which is the launch the
    /// tests check; calling it again models a second launch.
    /// </summary>
    static void Start()
    {
        Obj("AppStart", null, typeof(AppStartControl));
        Host.Frame();
    }

    [Fact]
    public void FirstLaunchSeedsTheGameOnceAndLoadsChangeAvatar()
    {
        Fresh();
        // 720 is used so the test can see screenWidthRatio take the value of Screen.width.
        Screen.width = 720;
        Start();

        // At first launch all five avatars exist but none is active, and ChangeAvatar is the scene
        // loaded.
        Assert.All(Enumerable.Range(0, 5), id => Assert.False(AvatarRepository.GetAvatar(id).Active));
        Assert.Null(AvatarRepository.GetActiveAvatar());
        var tasks = TaskRepository.GetTasksAsList().ToList();
        Assert.Equal(5, tasks.Count);
        // The five seeded tasks are all dated today in local time.
        Assert.All(tasks, t => Assert.Equal(DateTime.Today, t.GetDateTimeLocal().Date));
        Assert.Equal("Spurs of the Badger", LootsRepository.GetLoot(28).Name);
        Assert.Contains("posh entrées", LootsRepository.GetLoot(57).Desc);
        Assert.Single(LootsAcquiredRepository.getAcquiredLoots());
        Assert.Equal("ChangeAvatar", Application.loadedLevelName);
        Assert.Equal(720, VariablesPassing.screenWidthRatio);
        // No repeating alarm is set while the weekday reminder setting is off; the next test
        // covers it switched on.
        Assert.Empty(AndroidJavaObject.CallsTo("setAlarmRepeat"));

        // A second launch must not seed again: the counts stay at 154 loots, 5 avatars, 5 tasks
        // and 1 acquired loot, the same as after the first.
        Start();
        using (var db = Db())
        {
            Assert.Equal(154, db.Table<Loot>().Count());
            Assert.Equal(5, db.Table<AvatarStat>().Count());
            Assert.Equal(5, db.Table<Task>().Count());
            Assert.Equal(1, db.Table<LootAcquired>().Count());
        }
        // Puts the width back to 1080 so the 720 set above does not carry into later tests through
        // the static Screen.width.
        Screen.width = 1080;
    }

    [Fact]
    public void TheWeekdayReminderIsSetOnlyWhenOn()
    {
        Fresh();
        Setting("weekdayReminder", true);
        Start();
        Assert.Single(AndroidJavaObject.CallsTo("setAlarmRepeat"));
    }

    [Fact]
    public void OldLootFileNamesArePatchedOnce()
    {
        Fresh();
        Start();
        using (var db = Db())
            for (int i = 71; i <= 80; i++) db.Execute("update Loot set FileName = ? where ID = ?", "loot00" + i, i);
        Start();
        Assert.Equal(Enumerable.Range(71, 10).Select(i => "loot0" + i), Enumerable.Range(71, 10).Select(i => LootsRepository.GetLoot(i).FileName));
    }

    /// <summary>
    /// Set by Heroes so a test can check whether the menu is shown.
    /// </summary>
    static GameObject menu;

    /// <summary>
    /// Builds the choose-a-hero screen: the menu, a name field with its text, and five heroes with
    /// Ids 0 to 4, each with a hidden selected marker, a hidden Done button and a level text.
    /// Heroes sit at x = id * 2, so each tap lands on one hero only.
    /// </summary>
    static GameObject[] Heroes()
    {
        menu = Obj("ChangeAvatarMenu", null, typeof(ChangeAvatarMenu));
        var input = Obj("nameInput", null, typeof(InputField), typeof(NameText));
        input.GetComponent<InputField>().textComponent = Obj("nameText", input, typeof(Text)).GetComponent<Text>();
        var all = Obj("heroes");
        return Enumerable.Range(0, 5).Select(id =>
        {
            var hero = Touchable("hero" + id, all, id * 2, 0);
            // The hero stays inactive while its Id and children are added and is activated last,
            // so AvatarSelect starts with its Id already set.
            hero.SetActive(false);
            hero.Add<AvatarSelect>().Id = id;
            Obj("selected", hero).SetActive(false);
            Touchable("Done", hero, id * 2, -2, 0, typeof(DoneButton)).SetActive(false);
            Obj("level", hero, typeof(Text), typeof(LevelText));
            hero.SetActive(true);
            return hero;
        }).ToArray();
    }

    [Fact]
    public void ChoosingAHeroAndANameMakesItTheOnlyActiveOne()
    {
        Fresh();
        Start();
        Host.Reset();
        Touches();
        var heroes = Heroes();
        Host.Frame();
        // With no active hero yet the menu stays hidden, the name defaults to Epic Warrior, each
        // hero shows Level 1 and hero 0 is preselected.
        Assert.False(menu.activeSelf);
        Assert.Equal("Epic Warrior", GameObject.Find("nameInput").GetComponent<InputField>().text);
        Assert.Equal("Level 1", GameObject.Find("hero3/level").GetComponent<Text>().text);
        Assert.True(heroes[0].transform.Find("selected").gameObject.activeSelf);

        GameObject.Find("nameInput").GetComponent<InputField>().text = "Ada";
        // Selecting another hero moves the selected marker off hero 0.
        Tap(heroes[2]);
        Assert.False(heroes[0].transform.Find("selected").gameObject.activeSelf);
        // Done on the first choice goes to MainMenu, makes hero 2 the active avatar and writes the
        // name to all five avatars.
        Tap(heroes[2].transform.Find("Done").gameObject);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(2, AvatarRepository.GetActiveAvatar().Avatar_ID);
        Assert.All(Enumerable.Range(0, 5), id => Assert.Equal("Ada", AvatarRepository.GetAvatar(id).AvatarName));

        // A second visit, with a hero already chosen, shows the menu, keeps the saved name and
        // marks hero 2 selected.
        Touches();
        heroes = Heroes();
        Host.Frame();
        Assert.True(menu.activeSelf);
        Assert.Equal("Ada", GameObject.Find("nameInput").GetComponent<InputField>().text);
        Assert.True(heroes[2].transform.Find("selected").gameObject.activeSelf);
        Assert.False(heroes[0].transform.Find("selected").gameObject.activeSelf);
        Tap(heroes[4]);
        // Only the tapped hero shows its Done button; on this second visit Done goes to Options
        // and leaves hero 4 as the only active avatar.
        Assert.Equal(new[] { false, false, false, false, true }, heroes.Select(h => h.transform.Find("Done").gameObject.activeSelf));
        Tap(heroes[4].transform.Find("Done").gameObject);
        Assert.Equal("Options", Application.loadedLevelName);
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 5).Where(id => AvatarRepository.GetAvatar(id).Active));
    }

    /// <summary>
    /// Builds the header with all five hero figures present, so the test can see which ones
    /// Template leaves active; Template is added while its object is inactive so title and button
    /// are set before it starts, then one frame runs.
    /// </summary>
    static Template Header(bool withButton)
    {
        foreach (var figure in new[] { "Dwarf_flap_0", "Lady_flap_0", "Skelly_flap_0", "Meat_flap_0", "Tree_flap_0" }) Obj(figure);
        Obj("username", null, typeof(Text));
        Obj("title", null, typeof(Text));
        var go = Obj("Header");
        go.SetActive(false);
        var template = go.Add<Template>();
        template.title = "Quests";
        if (withButton)
        {
            template.button = Obj("button");
            template.button.SetActive(false);
        }
        go.SetActive(true);
        Host.Frame();
        return template;
    }

    [Fact]
    public void TheHeaderShowsTheActiveHeroItsNameTheTitleAndTheButton()
    {
        Launch(3);
        AvatarRepository.updateName("Ada");
        var template = Header(true);
        // Launch(3) makes hero 3 active, and only the fourth figure, Meat_flap_0, is still found;
        // GameObject.Find only returns active objects, so the other four are no longer active.
        Assert.Equal(new[] { "Meat_flap_0" }, new[] { "Dwarf_flap_0", "Lady_flap_0", "Skelly_flap_0", "Meat_flap_0", "Tree_flap_0" }.Where(n => GameObject.Find(n) != null));
        Assert.Equal("Ada", GameObject.Find("username").GetComponent<Text>().text);
        Assert.Equal("Quests", GameObject.Find("title").GetComponent<Text>().text);
        Assert.Equal(520, GameObject.Find("title").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.True(template.button.activeSelf);

        Host.Reset();
        // With new loot waiting, the header hides the button and clears the flag.
        VariablesPassing.new_loot_acquired = true;
        template = Header(true);
        Assert.False(template.button.activeSelf);
        Assert.False(VariablesPassing.new_loot_acquired);
    }
}
