/*
 * Drives the Firebase tracker in the MainMenu scene, the ads test screen in the AdsTest scene, and
 * a set of small helpers in a scene built inline, all on a simulated engine. Each test starts from
 * a reset world through TestKit.Load or EngineHost.Reset, advances frames with EngineHost.Step or
 * RunSeconds, then checks the recorded Firebase lists, the engine log and component state. The
 * dependency check finishes on a worker thread, so the tracker tests spin until it settles before
 * sending anything. Engine and Firebase state is static and shared, which is why TestKit turns off
 * parallel test runs.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using frame8.Logic.Misc.Other.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityThreading;
using Xunit;

/// <summary>Analytics, the ads test screen and the small pieces with a rule.</summary>
public class ServicesTests
{
    /// <summary>
    /// Reflection handle on the tracker's private dependencyStatus field, read on
    /// OneTracker.Instance so the first test can wait for the status to become Available.
    /// </summary>
    static readonly FieldInfo dependencyStatus = typeof(OneTracker).GetField("dependencyStatus", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>MainMenu's tracker after its delay; the dependency check's continuation runs on a worker thread.</summary>
    static OneTracker StartTracker(Func<bool> checkDone)
    {
        // Advancing 1.2 simulated seconds gets past MainMenu's delay. SpinUntil then polls the
        // condition for up to 5000 ms, because the check's continuation runs on a worker thread
        // and not on the frame loop.
        EngineHost.RunSeconds(1.2f);
        Assert.True(SpinWait.SpinUntil(checkDone, 5000), "dependency check did not finish");
        return OneTracker.Instance;
    }

    [Fact]
    public void Analytics_MainMenuTrackerReportsEventsScreensAndTopics()
    {
        TestKit.Load("MainMenu");
        // No DependencyCheckResult is set here, so this relies on the freshly loaded world
        // reporting Available.
        OneTracker tracker = StartTracker(() => (DependencyStatus)dependencyStatus.GetValue(OneTracker.Instance) == DependencyStatus.Available);

        tracker.TriggerEvent(FireBaseEvent.EVENT_EXIT);
        tracker.TriggerEvent("Level Start", "level", 3);
        tracker.TriggerEvent("Level End", "time", 2.5f);
        tracker.TriggerEvent("Weapon Buy", "name", "AK47");
        tracker.TriggerEvent("Stage", new[] { new Parameter("stage", 4), new Parameter("mode", "night") });
        // A null parameter array produces no event, so nothing for "Dropped" appears in the
        // expected list.
        tracker.TriggerEvent("Dropped", (Parameter[])null);
        tracker.SetUserProperty("Player Level", "5");
        OneTracker.SubscribeTopic("zs-news");
        // An empty topic and a null topic are both left unrecorded; only "zs-news" reaches each
        // list.
        OneTracker.SubscribeTopic("");
        OneTracker.UnsubscribeTopic(null);
        OneTracker.UnsubscribeTopic("zs-news");
        // Reloading creates a second tracker, which removes itself, and leaves exactly one
        // MainMenu screen entry.
        SceneManager.LoadScene("MainMenu");
        EngineHost.Step(2);

        Assert.Equal(new[] { "exit_menu", "Level_Start(level=3)", "Level_End(time=2.5)", "Weapon_Buy(name=AK47)", "Stage(stage=4, mode=night)" },
            FirebaseAnalytics.Events);
        Assert.Equal(new[] { "Player_Level=5" }, FirebaseAnalytics.UserProperties);
        Assert.Equal(new[] { "MainMenu" }, FirebaseAnalytics.Screens);
        Assert.Equal(new[] { "zs-news" }, FirebaseMessaging.SubscribedTopics);
        Assert.Equal(new[] { "zs-news" }, FirebaseMessaging.UnsubscribedTopics);
        // The reloaded scene's copy removed itself; no push token ever arrives.
        Assert.Same(tracker, Assert.Single(UnityEngine.Object.FindObjectsOfType<OneTracker>()));
        Assert.False(PlayerPrefs.HasKey("fcm_token"));
    }

    [Fact]
    public void Analytics_DependenciesUnavailable_CallsOnlyWarn()
    {
        TestKit.Load("MainMenu");
        // This must be set before StartTracker so the check returns UnavailableOther. The wait
        // then keys on the warning line, since the status never becomes Available.
        FirebaseApp.DependencyCheckResult = DependencyStatus.UnavailableOther;
        OneTracker tracker = StartTracker(() => EngineHost.Log.Contains("Could not resolve all Firebase dependencies: UnavailableOther"));

        tracker.TriggerEvent(FireBaseEvent.EVENT_RATE);
        tracker.TriggerEvent("Level Start", "level", 3);
        tracker.SetUserProperty("Player Level", "5");
        SceneManager.LoadScene("MainMenu");
        EngineHost.Step(2);

        Assert.Contains("TrackingSceen MainMenu", EngineHost.Log);
        // There is one warning per call: two events, one user property, and the screen view from
        // the reload that logged "TrackingSceen MainMenu".
        Assert.Equal(4, EngineHost.Log.Count(l => l == "DependencyStatus=UnavailableOther"));
        Assert.Empty(FirebaseAnalytics.Events);
        Assert.Empty(FirebaseAnalytics.UserProperties);
        Assert.Empty(FirebaseAnalytics.Screens);
    }

    static void Click(string name) => EngineHost.Click(GameObject.Find(name));

    [Fact]
    public void AdsTestScreen_LogsEachAnswerAndItsButtonsDriveThePlacements()
    {
        TestKit.Load("AdsTest");
        EngineHost.Step(1);
        Text log = GameObject.Find("Log").GetComponent<Text>();
        ScrollRect scroll = GameObject.Find("Scroll View").GetComponent<ScrollRect>();
        // On load each of the four placements fails in turn, and every log entry ends with a
        // newline.
        Assert.Equal("None - Fail to load: FinishLevel\nNone - Fail to load: X2Victory\nNone - Fail to load: Revive\nNone - Fail to load: FinishComboMode\n", log.text);
        // A normalizedPosition of (0,0) means the log is scrolled to the bottom.
        Assert.Equal(Vector2.zero, scroll.normalizedPosition);

        Click("ShowBanner");
        Click("HideBanner");
        Click("ShowInterstitial");
        Click("ShowRewarded");
        Click("ShowRewarded");
        Click("ShowRewarded");

        // Only the banner show passes the listener; a shown ad is never watched.
        Assert.EndsWith("FinishComboMode\nNone - Completed: FinishComboMode - Finish: False\n", log.text);
        // Splitting "[Ads] ShowAd Name..." on spaces and colons puts the placement at index 2. The
        // three rewarded clicks alternate between Revive and X2Victory.
        Assert.Equal(new[] { "FinishComboMode", "FinishLevel", "Revive", "X2Victory", "Revive" },
            EngineHost.Log.Where(l => l.StartsWith("[Ads] ShowAd ")).Select(l => l.Split(' ', ':')[2]));
        Assert.Contains("[Ads] HideAd FinishComboMode", EngineHost.Log);
        Click("ClearLog");
        Assert.Equal("", log.text);
    }

    [Fact]
    public void SmallHelpers_EachDoesItsOneThing()
    {
        // Null and whitespace-only strings count as empty, while padded text does not.
        Assert.True(TextUtil.Empty(null) && TextUtil.Empty(" \t "));
        Assert.False(TextUtil.Empty(" a "));
        // Whole seconds since 2017-09-01 local time.
        int before = (int)(DateTime.Now - new DateTime(2017, 9, 1)).TotalSeconds;
        // The result must fall between the values computed before and after the call.
        Assert.InRange(TimeUtilities.GetTotalSeconds2017(), before, (int)(DateTime.Now - new DateTime(2017, 9, 1)).TotalSeconds);

        int[] arr = { 1, 2, 3, 4, 5 };
        // A positive count rotates right, so 2 turns [1..5] into [4,5,1,2,3]. A negative count
        // rotates left, and a count equal to the length throws.
        Assert.Equal(new[] { 4, 5, 1, 2, 3 }, arr.GetRotatedArray(2));
        Assert.Equal(new[] { 2, 3, 4, 5, 1 }, arr.GetRotatedArray(-1));
        Assert.Throws<InvalidOperationException>(() => arr.GetRotatedArray(5));
        // Bounds are compared element-wise and inclusively: 1 lies in [1,2] and 3 lies in [2,3],
        // but 3.5 exceeds 3.
        Assert.True(new[] { 1f, 3f }.IsBetween(new[] { 1f, 2f }, new[] { 2f, 3f }));
        Assert.False(new[] { 1f, 3.5f }.IsBetween(new[] { 1f, 2f }, new[] { 2f, 3f }));

        using ManualResetEvent signal = new ManualResetEvent(false);
        // The event is unsignaled, so the short wait times out. A background task sets it after 30
        // ms, well inside the 5 s wait.
        Assert.False(signal.InterWaitOne(20));
        Task.Run(() => { Thread.Sleep(30); signal.Set(); });
        Assert.True(signal.InterWaitOne(TimeSpan.FromSeconds(5)));

        MyLitJsonHelper helper = MyLitJsonHelper.Intance;
        // A null asset and a missing resource path both give null rather than throwing.
        Assert.Null(helper.GetJsonDataFromTextAsset(null));
        Assert.Null(helper.GetJsonDataFromResourcesFolder("Nothing/here.json"));
        // The written JSON is multi-line and parses back with level 3.
        string written = helper.GetJsonTextOfObject(new { name = "AK47", level = 3 }).ToString();
        Assert.Contains("\n", written);
        Assert.Equal(3, (int)helper.GetJsonDataFromTextAsset(new TextAsset(written))["level"]);

        // Resetting clears the world before the inline "Pieces" builder is registered.
        EngineHost.Reset();
        GridLayoutGroup grid = null; ProgressPartUI progress = null; GameObject[] parts = null;
        TMPro.TextMeshPro label = null; SpriteRenderer bar = null; TestRotateLook looker = null;
        // The builder fills the captured locals only when the scene loads, so they stay null until
        // LoadScene and Step.
        EngineHost.RegisterScene("Pieces", () =>
        {
            RectTransform canvas = SceneKit.UI("Canvas", null, new Vector2(960, 540), new Vector2(1920, 1080));
            canvas.gameObject.AddComponent<Canvas>();
            grid = SceneKit.UI<GridLayoutGroup>("Grid", canvas, new Vector2(960, 540), new Vector2(1000, 500));
            grid.spacing = new Vector2(10, 20);
            DynamicGrid dynamicGrid = grid.gameObject.AddComponent<DynamicGrid>();
            dynamicGrid.col = 3; dynamicGrid.row = 2;
            progress = SceneKit.Add<ProgressPartUI>("Progress");
            progress.parts = parts = Enumerable.Range(0, 4).Select(i => SceneKit.Obj("Part" + i, progress.transform)).ToArray();
            label = SceneKit.Add<TMPro.TextMeshPro>("Label");
            // layerId 2 shows up as sortingLayerID 2 and sortingOrder 100.
            label.gameObject.AddComponent<SortingLayerUtility>().layerId = 2;
            bar = SceneKit.Add<SpriteRenderer>("HealthBar");
            // The Sprites/Fill shader supplies the _Fill property read below.
            bar.sharedMaterial = new Material(Shader.Find("Sprites/Fill"));
            bar.gameObject.AddComponent<SpriteHealthBar>().spriteProgress = bar;
            // The MainCamera tag lets Camera.main resolve for the tap.
            SceneKit.Add<Camera>("Main Camera", null, new Vector3(0, 0, -10)).gameObject.tag = "MainCamera";
            looker = SceneKit.Add<TestRotateLook>("Looker");
        });
        SceneManager.LoadScene("Pieces");
        EngineHost.Step(1);

        // Width 1000 - 2 gaps of 10 over 3 columns; height 500 - 1 gap of 20 over 2 rows (a 1920 screen keeps the spacing).
        Assert.Equal(new Vector2(980f / 3, 240), grid.cellSize);
        Assert.Equal(100, label.sortingOrder);
        Assert.Equal(2, label.sortingLayerID);
        // With 4 parts, 7/10 gives 2.8 and lights three parts, while 1/10 gives 0.4 and lights
        // none, which fits rounding to nearest. 12/10 lights all of them.
        progress.SetProgress(7, 10);
        Assert.Equal(new[] { true, true, true, false }, parts.Select(p => p.activeSelf));
        progress.SetProgress(1, 10);
        Assert.Equal(new[] { false, false, false, false }, parts.Select(p => p.activeSelf));
        progress.SetProgress(12, 10);
        Assert.All(parts, p => Assert.True(p.activeSelf));
        SpriteHealthBar health = bar.GetComponent<SpriteHealthBar>();
        // A fill of 1.3 is clamped to 1, while 0.4 passes through unchanged.
        health.Fill(1.3f);
        Assert.Equal(1f, bar.material.GetFloat("_Fill"));
        health.Fill(0.4f);
        Assert.Equal(0.4f, bar.material.GetFloat("_Fill"));

        // Turned away from the cursor, the looker moves along its own up axis in the world.
        EngineHost.Tap(Camera.main.WorldToScreenPoint(new Vector3(-3, 2, 0)));
        Vector3 from = looker.transform.position;
        EngineHost.Step(1);
        // Dividing the displacement by speed times frame delta leaves a direction of unit length,
        // which is compared with transform.up.
        Vector3 moved = (looker.transform.position - from) / (looker.speed * EngineHost.FrameDeltaTime);
        // This guards against a looker that never turned, where moving along world up would pass
        // trivially.
        Assert.NotEqual(Vector3.up, looker.transform.up);
        Assert.True(Vector3.Distance(looker.transform.up, moved) < 0.01f, moved + " != " + looker.transform.up);
    }
}
