/*
 * Drives the game's navigation and display components through the test host and checks what they
 * load, show and play. Each test starts from Support.Fresh, builds only the objects it needs,
 * advances the host one frame at a time and, for touches, taps through a scene TouchControl built
 * by Touches. Level loads are checked either through Application.loadedLevelName or by counting
 * "LoadLevel" lines in the host log, which also shows whether a load happened more than once.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class NavigationTests
{
    /// <summary>
    /// Counts log lines for loads of this exact level, so a repeated load of the same level shows
    /// up as 2 rather than passing unnoticed.
    /// </summary>
    static int Loads(string level) { return Host.Log.Count(l => l == "LoadLevel " + level); }

    [Fact]
    public void GoToLevelButtonLoadsAnotherLevelOnly()
    {
        Fresh();
        Touches();
        var button = Touchable("go", null, 0, 0, 0, typeof(GoToLevelButton));
        button.GetComponent<GoToLevelButton>().level = "Tasks";
        // The second button sits at x = 3, which is 300 screen pixels to the right of the first,
        // so each tap hits only one collider.
        var ios = Touchable("ios", null, 3, 0, 0, typeof(GoToLevelButton)).GetComponent<GoToLevelButton>();
        ios.level = "Loot";
        ios.iOSBehaviour = true;
        Tap(ios.gameObject);
        Tap(button);
        // The test expects the button with iOSBehaviour set to load nothing, while the plain
        // button loads Tasks exactly once.
        Assert.Equal(new[] { 0, 1 }, new[] { Loads("Loot"), Loads("Tasks") });
        // A second TouchControl and button are added to the same scene; the count staying at 1
        // after this tap is what the test checks.
        Touches();
        var again = Touchable("again", null, 0, 0, 0, typeof(GoToLevelButton));
        again.GetComponent<GoToLevelButton>().level = "Tasks";
        Tap(again);
        Assert.Equal(1, Loads("Tasks"));
    }

    [Fact]
    public void BackAndMainMenuLoaderGoToTheirLevels()
    {
        Fresh();
        Obj("back", null, typeof(BackButtonControl)).GetComponent<BackButtonControl>().levelToGoTo = "Options";
        // A frame with no key pressed must leave the level unchanged, so the load depends on the
        // Escape press and not on the control's start-up.
        Host.Frame();
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("Options", Application.loadedLevelName);
        Obj("back", null, typeof(BackButtonControl)).GetComponent<BackButtonControl>().levelToGoTo = "MainMenu";
        // A held key, unlike the press above, is expected to load nothing.
        Input.HoldKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0, Loads("MainMenu"));
        Obj("loader", null, typeof(MainMenuLoader));
        // The loader is expected to load MainMenu on its first frame, with no input at all.
        Host.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void BackTwiceWithinThreeSecondsQuitsAndOnceAsksForTheToast()
    {
        Fresh();
        Obj("exit", null, typeof(AppExitControl));
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        // The first Escape only asks the Android side for a single toast and must not quit.
        Assert.Equal("Tap once more to exit", AndroidJavaObject.CallsTo("DoToast").Single().args[0]);
        Assert.False(Logged("Application.Quit"));
        // With deltaTime at 1/60 s, the frames up to the second press cover about 0.05 s, well
        // inside the three-second window named by the test.
        Host.Frame();
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(Logged("Application.Quit"));
    }

    /// <summary>
    /// Builds the parent Animations object with an Animator, and two touchable children three units
    /// apart: LevelUp and LootFound, which has an Animator of its own. Sounds is called because the
    /// loot path plays EW_lootfound.
    /// </summary>
    static GameObject Animations()
    {
        Touches();
        Sounds();
        var animations = Obj("Animations", null, typeof(Animator));
        Touchable("LevelUp", animations, 0, 0, 0, typeof(LevelUpAnimation));
        Touchable("LootFound", animations, 3, 0, 0, typeof(Animator), typeof(LootFoundAnimation));
        return animations;
    }

    [Fact]
    public void LevelUpGoesToAPendingLootOrToTheProfile()
    {
        Fresh();
        var animations = Animations();
        animations.GetComponent<Animator>().SetBool("Move", true);
        var levelUp = GameObject.Find("LevelUp");
        // With a loot pending, the tap is expected to switch to the loot animation instead of
        // leaving the scene.
        levelUp.GetComponent<LevelUpAnimation>().LootFoundPending = true;
        var lootFound = GameObject.Find("LootFound");
        lootFound.SetActive(false);
        Tap(levelUp);
        Assert.False(levelUp.activeSelf);
        Assert.False(animations.GetComponent<Animator>().GetBool("Move"));
        Assert.True(lootFound.activeSelf);
        Assert.True(lootFound.GetComponent<Animator>().GetBool("Move"));
        Assert.True(Playing("EW_lootfound"));
        // No level is loaded while the loot animation takes over.
        Assert.Equal(string.Empty, Application.loadedLevelName);
        // The second tap is expected to load ProfileScene, so the pending loot is taken only once.
        levelUp.SetActive(true);
        Tap(levelUp);
        Assert.Equal("ProfileScene", Application.loadedLevelName);
    }

    [Fact]
    public void LootFoundGoesToProgress()
    {
        Fresh();
        // Move is set on the parent Animator before the first tap, and the tap then loads Progress
        // once.
        Animations().GetComponent<Animator>().SetBool("Move", true);
        Tap(GameObject.Find("LootFound"));
        Assert.Equal(1, Loads("Progress"));
        // A second set of animation objects is built, with Move not set; the test expects this
        // second tap to add no further load of Progress.
        Animations();
        Tap(GameObject.Find("LootFound"));
        Assert.Equal(1, Loads("Progress"));
        Assert.False(GameObject.Find("Animations").GetComponent<Animator>().GetBool("Move"));
    }

    [Fact]
    public void MenuColorLightsTheItemOfTheLevelShown()
    {
        Fresh();
        // The level is loaded before the MenuColor components exist, so they read an already
        // loaded level name.
        Application.LoadLevel("Tasks");
        Host.Frame();
        var lit = Obj("lit", null, typeof(Image));
        Obj("label", lit, typeof(Text));
        var unlit = Obj("unlit", null, typeof(Image));
        Obj("label", unlit, typeof(Text));
        // sceneToTurnOn holds a comma-separated list, so "Loot,Tasks" lights for Tasks, while
        // "Loot" alone does not.
        lit.Add<MenuColor>().sceneToTurnOn = "Loot,Tasks";
        unlit.Add<MenuColor>().sceneToTurnOn = "Loot";
        Host.Frame();
        Assert.Equal(255, lit.GetComponent<Image>().color.r);
        Assert.Equal(230 / 255f, lit.GetComponentInChildren<Text>().color.g);
        Assert.Equal(0, unlit.GetComponent<Image>().color.r);
    }

    [Fact]
    public void ResolutionFollowsTheScreensAspect()
    {
        Fresh();
        var go = Obj("canvas");
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 800);
        go.Add<Resolution>();
        Host.Frame();
        Assert.Equal(450, go.GetComponent<RectTransform>().sizeDelta.x);
        // The second assertion reads the width computed during the frame run at 1200; the width is
        // set back to 1080 before asserting, so later tests see it again. 450 and 500 stand in the
        // ratio 1080 : 1200.
        Screen.width = 1200;
        Host.Frame();
        Screen.width = 1080;
        Assert.Equal(500, go.GetComponent<RectTransform>().sizeDelta.x);
    }

    [Fact]
    public void DescriptionAndEpicnessShowWhatTheyAreGiven()
    {
        Fresh();
        var mesh = Obj("mesh", null, typeof(TextMesh), typeof(MeshRenderer));
        // The object is inactive while DescriptionControl is added and its orderInLayer set, so
        // the sorting order is applied on activation with 3 already in place.
        mesh.SetActive(false);
        mesh.Add<DescriptionControl>().orderInLayer = 3;
        mesh.SetActive(true);
        Assert.Equal(3, mesh.renderer.sortingOrder);
        mesh.SendMessage("UpdateDescription", "slay");
        var text = Obj("text", null, typeof(Text), typeof(DescriptionControl));
        text.SendMessage("UpdateDescription", "run");
        Assert.Equal(new[] { "slay", "run" }, new[] { Shown(mesh), Shown(text) });

        var rosette = Obj("rosette", null, typeof(EpicnessControl));
        Rosettes(rosette);
        var control = rosette.GetComponent<EpicnessControl>();
        control.UpdateEpicness(150);
        // Exactly one rosette renderer is enabled, the one whose name matches the epicness.
        Assert.Equal(new[] { "epicness_150" }, rosette.GetComponentsInChildren<SpriteRenderer>().Where(r => r.enabled).Select(r => r.name));
        // 75 lies between two rosettes; the test expects epicness_100 rather than epicness_50.
        control.UpdateEpicness(75);
        Assert.Equal(new[] { "epicness_100" }, rosette.GetComponentsInChildren<SpriteRenderer>().Where(r => r.enabled).Select(r => r.name));
    }
}
