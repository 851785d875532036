/*
 * Supplies the shared scaffolding every test uses: a fresh data folder per test process, a reset
 * host, emptied database tables and reset game statics, plus builders for scene objects, prefabs
 * and simulated touches. Tests call Fresh or Launch first, then build objects with Obj, Touchable
 * and the prefab helpers, and drive input with Tap and Swipe, each of which advances the host
 * frame by frame. Because the host and the game keep their state in statics, test parallelization
 * is turned off for the whole assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using EpicWin;
using SQLite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the engine would do for a test: a fresh database and scene, objects built as a scene holds
/// them, and touches fed through TouchControl.
/// </summary>
static class Support
{
    /// <summary>
    /// Runs once when the test assembly loads, before any test, so every run of the process writes
    /// its database under its own temporary folder named with the process id.
    /// </summary>
    [ModuleInitializer]
    internal static void UseOwnDataFolder()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "epicwin-tests-" + Environment.ProcessId));
    }

    /// <summary>
    /// Opens the game's main database file; callers dispose it, as Fresh and Launch do with using.
    /// </summary>
    public static SQLiteConnection Db() { return new SQLiteConnection(Application.persistentDataPath + "/db.dat"); }

    /// <summary>An empty scene and database, and the game's statics as at launch.</summary>
    public static void Fresh()
    {
        // The host is reset first, so the database work below runs against an empty scene.
        Host.Reset();
        // Each repository is used once before its table is cleared, so the delete statements that
        // follow find these tables in place.
        TaskRepository.GetTask(0);
        AvatarRepository.GetActiveAvatar();
        LootsRepository.GetLoot();
        LootsAcquiredRepository.isAcquired(0);
        SettingsRepository.IsSfxEnabled();
        using (var db = Db())
        {
            foreach (var table in new[] { "Task", "AvatarStat", "Loot", "LootAcquired", "SettingsKV" })
                db.Execute("delete from " + table);
            // Clearing sqlite_sequence resets SQLite's AUTOINCREMENT counters, so ids start again
            // from the beginning in every test.
            db.Execute("delete from sqlite_sequence");
        }
        VariablesPassing.loot_ID = null;
        VariablesPassing.new_loot_acquired = false;
        EditTaskControl.SetTask(null, false);
        // Every simulated frame then lasts 1/60 s, so timed behaviour can be reached by counting
        // frames.
        Time.deltaTime = 1f / 60;
    }

    /// <summary>The first launch, then the chosen hero made active and the tutorial tasks removed.</summary>
    public static AvatarStat Launch(int hero = 0)
    {
        Fresh();
        // AppStartControl performs the first-launch setup on its first frame; the tutorial tasks
        // it creates are then deleted.
        Obj("AppStart", null, typeof(AppStartControl));
        Host.Frame();
        var avatar = AvatarRepository.GetAvatar(hero);
        avatar.Active = true;
        AvatarRepository.updateAvatar(avatar);
        using (var db = Db()) db.Execute("delete from Task");
        // The host is reset again, so the test starts with an empty scene but keeps the launched
        // database.
        Host.Reset();
        return avatar;
    }

    /// <summary>Runs body with the time zone set to zone, which must differ from UTC, then restores it.</summary>
    public static void InZone(string zone, Action body)
    {
        var before = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", zone);
        // TimeZoneInfo caches the local zone, so the cache is cleared after TZ changes and again
        // after it is restored.
        TimeZoneInfo.ClearCachedData();
        try
        {
            // A zone with no offset from UTC would let local/UTC mistakes pass unnoticed, so such
            // a zone fails here.
            Assert.NotEqual(TimeSpan.Zero, TimeZoneInfo.Local.BaseUtcOffset);
            body();
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", before);
            TimeZoneInfo.ClearCachedData();
        }
    }

    public static void Setting(string key, bool on)
    {
        // Stores the bool as its ToString form, "True" or "False", under the given key.
        using (var db = new SettingsKvDatabase(Application.persistentDataPath + "/db.dat"))
            db.InsertOrUpdateSetting(key, on.ToString());
    }

    public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>A touchable object: a one-unit box collider at (x, y), nearer the camera for a lower z.</summary>
    public static GameObject Touchable(string name, GameObject parent, float x, float y, float z = 0, params Type[] components)
    {
        var go = Obj(name, parent);
        go.transform.position = new Vector3(x, y, z);
        go.AddComponent<BoxCollider>();
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>A prefab registered as an engine asset, built before any of its parts wake.</summary>
    public static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        Resources.Register(name, go);
        return go;
    }

    /// <summary>
    /// Lets tests write go.Add&lt;T&gt;() and chain a setting on the new component.
    /// </summary>
    public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>
    /// Converts a world position to a touch position at 100 pixels per unit, so an object at (3, 0)
    /// is touched at (300, 0).
    /// </summary>
    public static Vector2 At(GameObject go) { return new Vector2(go.transform.position.x * 100, go.transform.position.y * 100); }

    public static void Touch(TouchPhase phase, Vector2 position, int finger = 0)
    {
        // Sets a single touch for one finger, then runs one frame so TouchControl sees it.
        Input.SetTouches(new UnityEngine.Touch { fingerId = finger, position = position, phase = phase });
        Host.Frame();
    }

    public static void Tap(GameObject go)
    {
        // A tap is two frames at the same point: Began, then Ended.
        Touch(TouchPhase.Began, At(go));
        Touch(TouchPhase.Ended, At(go));
    }

    public static void Swipe(GameObject go, float dx)
    {
        // A swipe moves only horizontally by dx pixels and takes three frames: Began, Moved,
        // Ended.
        var to = new Vector2(At(go).x + dx, At(go).y);
        Touch(TouchPhase.Began, At(go));
        Touch(TouchPhase.Moved, to);
        Touch(TouchPhase.Ended, to);
    }

    /// <summary>The scene's TouchControl.</summary>
    public static void Touches() { Obj("TouchControl", null, typeof(TouchControl)); }

    /// <summary>The sound objects AudioControl finds at Awake, and AudioControl.</summary>
    public static void Sounds()
    {
        foreach (var name in new[] { "EW_fightloop1", "EW_fightloop2", "EW_fightloop3", "EW_fightloop4", "EW_fightloop5", "EW_fightend1", "EW_fightend2", "EW_suckup", "EW_levelup", "EW_lootfound", "EW_delete" })
            Obj(name, null, typeof(AudioSource));
        Obj("Audio", null, typeof(AudioControl));
    }

    /// <summary>
    /// Looks the object up by name; names used with it should be unique in the scene.
    /// </summary>
    public static bool Playing(string name) { return GameObject.Find(name).audio.isPlaying; }

    public static bool FightLoopPlaying() { return Enumerable.Range(1, 5).Any(i => Playing("EW_fightloop" + i)); }

    public static Task NewTask(string description, DateTime due, float epicness = 100, int complete = 0)
    {
        // The epicness is cast to int, so a fractional value is cut off, for example 99.9 becomes
        // 99.
        var task = AppStartControl.newTask(due, description, (int)epicness);
        task.SetLocalTime(due.Hour, due.Minute);
        task.SetUTCDateAndTime();
        task.Complete = complete;
        return TaskRepository.Insert(task);
    }

    /// <summary>Children epicness_50 to epicness_300 with a sprite renderer each.</summary>
    public static void Rosettes(GameObject parent)
    {
        // Six children in steps of 50: 50, 100, 150, 200, 250 and 300.
        for (int e = 50; e <= 300; e += 50) Obj("epicness_" + e, parent, typeof(SpriteRenderer));
    }

    public static string Shown(GameObject go)
    {
        var mesh = go.GetComponent<TextMesh>();
        return mesh != null ? mesh.text : go.GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Logged(string line) { return Host.Log.Contains(line); }

    /// <summary>A list row prefab: the row, its description, its rosette and its delete control.</summary>
    public static void RowPrefab(string name, Type control, Type rosette)
    {
        var row = Prefab(name);
        row.Add<Animator>();
        row.AddComponent(control);
        // The row collider is 10 by 1.5 units and covers the whole row.
        row.Add<BoxCollider>().size = new Vector3(10, 1.5f, 1);
        Obj("taskDescription", row, typeof(TextMesh), typeof(MeshRenderer), typeof(DescriptionControl));
        var button = Obj("epicnessButton", row, rosette, typeof(BoxCollider));
        // The rosette button sits 4 units left and the delete button 4 units right, each at z =
        // -1, nearer the camera than the row, so a touch on them reaches them before the row.
        button.transform.localPosition = new Vector3(-4, 0, -1);
        Rosettes(button);
        Obj("deleteButton", row, typeof(DeleteControl), typeof(BoxCollider)).transform.localPosition = new Vector3(4, 0, -1);
    }

    public static void BarPrefab(string name, Type control)
    {
        var bar = Prefab(name);
        bar.AddComponent(control);
        var description = Obj("description", bar);
        Obj("todayDescription", description, typeof(SpriteRenderer));
        Obj("dueDateDescription", description, typeof(TextMesh), typeof(MeshRenderer), typeof(DescriptionControl));
    }
}
