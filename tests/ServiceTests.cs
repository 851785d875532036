/*
 * Checks the game's outside services as seen by the test host: Facebook sharing and login, ads,
 * sound effects, background music, the version label and two test scenes. Each test starts from
 * Support.Fresh and reads results from the host log, from AndroidJavaObject's record of calls and
 * from audio state. Android answers such as the audio status and the version name are set in
 * advance through SetAnswer before the code under test asks for them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class ServiceTests
{
    /// <summary>
    /// Counts every posted feed, whatever its text.
    /// </summary>
    static int Feeds() { return Host.Log.Count(l => l.StartsWith("FB.Feed ")); }

    [Fact]
    public void SharingLogsInWhenNeededAndPostsOnceLoggedIn()
    {
        Fresh();
        var fb = new FBController();
        // One frame is enough for initialisation to finish.
        Host.Frame();
        Assert.True(FB.IsInitialized);
        fb.Share("caption", "has just acquired Sword", "http://link");
        // Shared while not yet logged in, so nothing is posted at once; the next frame completes
        // the login and posts the waiting share exactly once.
        Assert.Equal(0, Feeds());
        Host.Frame();
        Assert.True(FB.IsLoggedIn);
        Assert.True(Logged("FB.Feed caption | has just acquired Sword | http://link"));
        Assert.Equal(1, Feeds());

        // ShareWithLootName reads the quest text from the "task" child of the completedTask0
        // object, and the loot name from the Text passed in, giving "has just acquired Sword for :
        // slay".
        Obj("task", Obj("completedTask0"), typeof(Text)).GetComponent<Text>().text = "slay";
        var lootName = Obj("lootName", null, typeof(Text)).GetComponent<Text>();
        lootName.text = "Sword";
        fb.ShareWithLootName(lootName);
        Assert.Equal(2, Feeds());
        Assert.Contains("has just acquired Sword for : slay", Host.Log.Last());

        fb.Logout();
        Assert.False(FB.IsLoggedIn);
        fb.Login();
        Host.Frame();
        Assert.True(FB.IsLoggedIn);
        // FBLoginLogout while logged in logs out, and no further feed is posted.
        fb.FBLoginLogout();
        Assert.False(FB.IsLoggedIn);
        Assert.Equal(2, Feeds());
    }

    [Fact]
    public void AShareBeforeInitHasAnsweredPostsOnce()
    {
        Fresh();
        new FBController().Share("caption", "has just acquired Sword", "http://link");
        // A share made before initialisation has answered must still lead to exactly one login and
        // one post, with nothing logged about FB not being initialised.
        Host.Frames(3);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("FB not initialised"));
        Assert.True(FB.IsLoggedIn);
        Assert.Equal(1, Host.Log.Count(l => l.StartsWith("FB.Login ")));
        Assert.Equal(1, Feeds());
    }

    static int AdsShown() { return Host.Log.Count(l => l.StartsWith("Ad shown")); }

    [Fact]
    public void AdsShowOnAboutOneCallInSevenPastFifteenQuests()
    {
        Fresh();
        Obj("Ads", null, typeof(AdManager));
        for (int i = 0; i < 15; i++) NewTask("quest", DateTime.Today);
        // A fixed seed makes the random ad draws repeat on every run.
        UnityEngine.Random.InitState(1);
        for (int i = 0; i < 200; i++) AdManager.showAd();
        // With 15 quests, 200 calls show no ad at all.
        Assert.Equal(0, AdsShown());
        NewTask("sixteenth", DateTime.Today);
        for (int i = 0; i < 1000; i++) AdManager.showAd();
        // After the sixteenth quest, one call in seven would be about 143 ads in 1000; the range
        // 110 to 190 allows for the spread of the draws.
        Assert.InRange(AdsShown(), 110, 190);
    }

    [Fact]
    public void SoundEffectsPlayOnlyWhenOnAndFollowTheRinger()
    {
        Fresh();
        Sounds();
        AudioControl.PlayFightingAudio();
        Assert.True(FightLoopPlaying());
        AudioControl.PlayFightingEndAudio();
        Assert.False(FightLoopPlaying());
        // The end of a fight stops every loop and plays one of the two end sounds.
        Assert.True(Playing("EW_fightend1") || Playing("EW_fightend2"));
        AudioControl.PlaySuckUpAudio();
        AudioControl.PlayLevelUpAudio();
        AudioControl.PlayLootFoundAudio();
        AudioControl.PlayDeleteAudio();
        Assert.All(new[] { "EW_suckup", "EW_levelup", "EW_lootfound", "EW_delete" }, n => Assert.True(Playing(n)));
        Assert.Equal(1, AudioListener.volume);

        // An audio status of 1 from the Android sound manager is expected to mute the listener on
        // the next effect.
        AndroidJavaObject.SetAnswer("com.jalvarix.sound.SoundManager", "getAudioStatus", 1);
        AudioControl.PlayDeleteAudio();
        Assert.Equal(0, AudioListener.volume);
        AndroidJavaObject.SetAnswer("com.jalvarix.sound.SoundManager", "getAudioStatus", 2);
        // Status 2 is expected to bring the volume back within 101 frames, without another effect
        // being played.
        Host.Frames(101);
        Assert.Equal(1, AudioListener.volume);

        // The scene is rebuilt with sound effects switched off; no loop or effect may then play.
        Host.Reset();
        Sounds();
        Setting("sfx", false);
        AudioControl.PlayFightingAudio();
        AudioControl.PlayFightingEndAudio();
        AudioControl.PlaySuckUpAudio();
        AudioControl.PlayLevelUpAudio();
        AudioControl.PlayLootFoundAudio();
        AudioControl.PlayDeleteAudio();
        Assert.False(FightLoopPlaying());
        Assert.All(new[] { "EW_fightend1", "EW_fightend2", "EW_suckup", "EW_levelup", "EW_lootfound", "EW_delete" }, n => Assert.False(Playing(n)));
    }

    /// <summary>
    /// Builds a music object with MainAudioControl while the object is inactive, so that its loop
    /// source is assigned before the control wakes on SetActive(true).
    /// </summary>
    static AudioSource Music(string name)
    {
        var go = Obj(name, null, typeof(AudioSource));
        go.SetActive(false);
        go.Add<MainAudioControl>().loop = go.GetComponent<AudioSource>();
        go.SetActive(true);
        return go.GetComponent<AudioSource>();
    }

    [Fact]
    public void OneMusicPlayerPlaysAcrossLevelsWhenMusicIsOn()
    {
        Fresh();
        var loop = Music("Music");
        Assert.True(loop.isPlaying);
        Application.LoadLevel("MainMenu");
        Host.Frame();
        // A second music object created after a level load is expected to go away, leaving the
        // first one playing.
        Music("Music2");
        Host.Frame();
        Assert.NotNull(GameObject.Find("Music"));
        Assert.Null(GameObject.Find("Music2"));
        // StopBgm and StartBgm are static and act on the surviving loop.
        MainAudioControl.StopBgm();
        Assert.False(loop.isPlaying);
        MainAudioControl.StartBgm();
        Assert.True(loop.isPlaying);

        Host.Reset();
        Setting("bgm", false);
        Assert.False(Music("Music").isPlaying);
    }

    [Fact]
    public void TheVersionTextComesFromTheActivity()
    {
        Fresh();
        // The version name comes from the current activity, and the label shows it as "Version 2.1
        // Android".
        AndroidJavaObject.currentActivity.SetAnswer("getVersionName", "2.1");
        var version = Obj("version", null, typeof(Text), typeof(VersionUpdater));
        Host.Frame();
        Assert.Equal("Version 2.1 Android", Shown(version));
    }

    [Fact]
    public void TestDBInsertsListsAndDeletesItsQuest()
    {
        Fresh();
        Obj("test", null, typeof(TestDB));
        Host.Frame();
        Assert.True(Logged("GUI.TextField: A new quest "));
        // After its frame TestDB leaves no quests in its own database file, so the quest it
        // inserted has been deleted again.
        Assert.Empty(new QuestDatabase(Application.persistentDataPath + "/TestNewSQLite.db").GetQuests());
    }

    [Fact]
    public void TestSpinnerOpensTheDialogAndToastsTheChosenValues()
    {
        Fresh();
        Touches();
        Tap(Touchable("spinner", null, 0, 0, 0, typeof(TestSpinner)));
        // Exactly one dialog is shown, and its calls are then picked out by target.
        var dialog = AndroidJavaObject.CallsTo("show").Single().target;
        Assert.Equal(new[] { "setPicker1Min", "setPicker1Max", "setPicker1Default", "show" }, AndroidJavaObject.Calls.Where(c => c.target == dialog).Select(c => c.method));
        ((AndroidJavaProxy)dialog.constructorArgs[2]).Invoke("ready", new object[] { "2", "Weeks", 3, 4 });
        // The proxy, passed as the dialog's third constructor argument, gets a "ready" call with
        // the four chosen values; they come back in one toast.
        Assert.Equal("Spinner1: 2 Spinner2: Weeks Picker1: 3 Picker2: 4", AndroidJavaObject.CallsTo("DoToast").Single().args[0]);
    }
}
