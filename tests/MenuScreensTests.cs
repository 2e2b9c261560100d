/*
 * Drives the MainMenu scene through the test host and checks its screens: the exit and rate
 * dialogs, the scene loader and its extras, localized labels, the draggable maps, animated stage
 * locks and areas, friend avatars fetched over HTTP, the timed first-purchase offer, the daily
 * bonus cell, message boxes, dialogues and tutorials. Most tests start from TestKit.Load. They
 * then advance frames or seconds of game time, press keys, tap, drag or click, and read back
 * object activity, texts, logged analytics lines and events captured from EventManager. S aliases
 * MainMenuScene, whose fields reach the loaded scene's objects, and tests that tap first wait out
 * the protect screen through LoadForTaps.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using S = MainMenuScene;

/// <summary>The MainMenu screens as the start builds them.</summary>
public class MenuScreensTests
{
    /// <summary>
    /// The tap point for dialog and dialogue taps, where only the tap itself matters and not what
    /// lies under it.
    /// </summary>
    static readonly Vector2 Center = new Vector2(960, 540);

    /// <summary>
    /// Subscribes the list's Add for event type T, so each event raised after this call is appended
    /// in order. Events raised earlier are not seen, so tests record right after loading and before
    /// acting.
    /// </summary>
    static List<T> Record<T>() where T : IEventParameterBase
    {
        var seen = new List<T>();
        EventManager.Instance.AddListener<T>(seen.Add);
        return seen;
    }

    /// <summary>MenuSceneManager's protect screen takes every tap for the first 2.1 s.</summary>
    static void LoadForTaps()
    {
        TestKit.Load("MainMenu");
        // Runs 0.1 s past the protect screen's 2.1 s, so that the first tap reaches the scene
        // beneath it.
        EngineHost.RunSeconds(2.2f);
    }

    /// <summary>
    /// Checks activeSelf, not activeInHierarchy, so an object under an inactive parent still counts
    /// as on.
    /// </summary>
    static bool On(GameObject go) => go.activeSelf;
    static bool On(Component c) => c.gameObject.activeSelf;
    /// <summary>
    /// Finds a direct child by name and reads its TextMeshProUGUI. A missing child or component
    /// throws instead of returning empty text.
    /// </summary>
    static string Text(Component parent, string child) => parent.transform.Find(child).GetComponent<TextMeshProUGUI>().text;
    /// <summary>
    /// Keeps the host's log lines with the given prefix, in the order they were logged.
    /// </summary>
    static List<string> Logged(string prefix) => EngineHost.Log.FindAll(l => l.StartsWith(prefix));

    [Fact]
    public void ExitMenuRatesOrQuitsAndMenusReportOpening()
    {
        TestKit.Load("MainMenu");
        // Both recorders start before the first key press, so the exit dialog's opening is the
        // first dialog event.
        var dialogs = Record<Event_DialogOpened>();
        var menus = Record<Event_MenuOpened>();
        // The back key goes to MainMenu, which asks to quit; the next press goes to the dialog on top only.
        EngineHost.PressKey(KeyCode.Escape);
        Assert.Same(S.exitMenu, dialogs[0].dialog);
        EngineHost.PressKey(KeyCode.Escape);
        // The second Escape closes only the dialog, and the main menu underneath stays active.
        Assert.False(On(S.exitMenu));
        Assert.True(On(S.mainMenu));
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step(1);
        EngineHost.Click(S.exitMenu.buttonRate.gameObject);
        // Rate opens exactly one URL, built from the app's own identifier, and closes the dialog.
        Assert.Equal(new[] { "market://details?id=" + Application.identifier }, Application.OpenedURLs);
        Assert.False(On(S.exitMenu));
        // Show reopens the dialog without the back key, so Quit can be clicked. Quit calls
        // Application.Quit once and also hides the dialog.
        ExitMenu.Show();
        EngineHost.Click(S.exitMenu.buttonQuit.gameObject);
        Assert.Equal(1, Application.QuitCount);
        Assert.False(On(S.exitMenu));
        // The three openings (two by Escape, one by Show) each log exit_menu, and the rate click
        // logs its own line between them. The quit click adds nothing with this prefix.
        Assert.Equal(new[] { "Event: exit_menu", "Event: exit_menu", "Event: exit_menu_rate_click", "Event: exit_menu" }, Logged("Event: exit"));

        MainMenu.Close();
        Assert.False(On(S.mainMenu));
        MainMenu.Open();
        // Counts MenuOpened events for the main menu only, since recording began, with the
        // reopening included.
        Assert.Equal(2, menus.FindAll(e => e.menu == S.mainMenu).Count);
    }

    [Fact]
    public void RateMenuCallsBackTrueAfterRateAndFalseAfterClose()
    {
        TestKit.Load("MainMenu");
        // Collects each callback argument in call order, one per Show.
        var results = new List<bool>();
        RateMenu.Show(results.Add);
        EngineHost.Step(1);
        EngineHost.Click(S.rateMenu.buttonRate.gameObject);
        RateMenu.Show(results.Add);
        EngineHost.Click(S.rateMenu.buttonClose.gameObject);
        Assert.Equal(new[] { true, false }, results);
        // Only the rate click opened a URL; Close opened none.
        Assert.Single(Application.OpenedURLs);
        Assert.False(On(S.rateMenu));
        // Two openings and one rate click are logged. Close logs nothing with this prefix.
        Assert.Equal(new[] { "Event: rate_menu", "Event: rate_menu_rate_click", "Event: rate_menu" }, Logged("Event: rate"));
    }

    [Fact]
    public void SceneLoaderShowsTheLoadingScreenAndPassesExtras()
    {
        TestKit.Load("MainMenu");
        EngineHost.Step(1);
        // Keeps the controller that is current before the reload, to compare after the scene is
        // rebuilt.
        LoadingController loading = LoadingController.instance;
        SceneLoader.Load("MainMenu", "stage", "3");
        // The loading screen is on as soon as Load returns, before any frame has run.
        Assert.True(On(loading.loadingMenu));
        EngineHost.Step(3);
        Assert.NotSame(S.loadingController, loading); // the scene was built again; its copy removed itself
        // The first controller stays the instance, and its screen is hidden once loading ends.
        Assert.Same(loading, LoadingController.instance);
        Assert.False(On(loading.loadingMenu));
        // Key and value given to Load are read back from the extras after the new scene starts.
        Assert.Equal("3", SceneLoader.GetExtras().GetString("stage"));
        // With false the earlier extras are kept and the new pair is added, so both "stage" and
        // "level" are present below.
        SceneLoader.Load("MainMenu", "level", "7", false);
        EngineHost.Step(3);
        Assert.Equal("3", SceneLoader.GetExtras().GetString("stage"));
        Assert.Equal("7", SceneLoader.GetExtras().GetString("level"));
        SceneLoader.Load("MainMenu");
        // Loading with only a scene name clears the extras to null at once, before any frame runs.
        Assert.Null(SceneLoader.GetExtras());
    }

    [Fact]
    public void WithoutALoadingScreenSceneManagerLoadsTheIntentsScene()
    {
        // Reset leaves no LoadingController, so SceneLoader takes the path without a loading
        // screen. RegisterAll makes the scenes loadable by name again.
        EngineHost.Reset();
        Scenes.RegisterAll();
        Intent intent = new Intent("MainMenu");
        intent.PutExtra("from", "test");
        SceneLoader.Load(intent);
        EngineHost.Step(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // The Intent object itself becomes the extras, the same reference and not a copy.
        Assert.Same(intent, SceneLoader.GetExtras());
    }

    [Fact]
    public void LabelsFollowTheLanguage()
    {
        TestKit.Load("MainMenu");
        // One OnLocalizationChange is expected per ChangeLanguage call.
        var changes = Record<OnLocalizationChange>();
        ExitMenu.Show();
        // The default language gives the Vietnamese title.
        Assert.Equal("Bạn muốn thoát game?", Text(S.exitMenu, "Title"));
        try
        {
            LocalizedSystem.Instance.ChangeLanguage("en");
            Assert.Single(changes);
            Assert.Equal("Do you want to quit?", Text(S.exitMenu, "Title"));
            // Labels on the offer's disableObject follow the change too, not just the open
            // dialog's.
            Assert.Equal("First purchase offer", Text(S.offer.disableObject.transform, "Title"));
            ExitMenu.Hide();
            LocalizedSystem.Instance.ChangeLanguage("vn"); // a hidden label follows too
            Assert.Equal("Bạn muốn thoát game?", Text(S.exitMenu, "Title"));
        }
        finally
        {
            // Restores Vietnamese whether or not an assertion above failed.
            LocalizedSystem.Instance.ChangeLanguage("vn");
        }
    }

    [Fact]
    public void MissingTextsAndFilesAndPlaceholdersInOrder()
    {
        EngineHost.Reset();
        LocalizedSystem texts = LocalizedSystem.Instance;
        // An unknown key yields this fixed text instead of null or an exception.
        Assert.Equal("ERROR MISSING TEXT!", texts.GetText("no_such_key"));
        // "." is matched literally, each parameter fills the next one; an unused one stays.
        Assert.Equal("Đang tải12.", texts.GetText("loading", ".", new[] { "1", "2" }));
        // An unknown code only logs the message and keeps the current language, so "quit" is still
        // Vietnamese.
        texts.ChangeLanguage("xx");
        Assert.Contains("Language file not found! Country Code: xx", EngineHost.Log);
        Assert.Equal("Thoát", texts.GetText("quit"));
    }

    [Fact]
    public void MapsDragWithinTheirLimits()
    {
        LoadForTaps();
        Transform map = S.dragMap.transform, cam = S.mainCamera.transform;
        // One drag of 100 pixels right and 100 down, over the map, which lies left of the world
        // map's area.
        EngineHost.Drag(new Vector2(600, 540), new Vector2(700, 440));
        // Each drag event eases most of the way (one SmoothDamp step): about 76 of the 100 pixels.
        Assert.InRange(map.position.x, 550f, 560f);
        Assert.InRange(map.position.y, 460f, 470f);
        // A long 30-step drag pushes the map far past its limits.
        EngineHost.Drag(new Vector2(600, 540), new Vector2(0, 1000), 30);
        // The map's edge stops at the viewport's: its centre stays in x 240..720, y 270..810.
        Assert.InRange(map.position.x, 240f, 241f);
        // Easing approaches the limit from inside, so x ends just above 240 and y just below 810.
        Assert.InRange(map.position.y, 805f, 810f);

        // The world map moves the camera against the finger, inside the map less half the view.
        EngineHost.Drag(new Vector2(1500, 540), new Vector2(1300, 540));
        // A 200-pixel drag to the left moves the camera right by roughly 1.5 to 1.9 world units.
        Assert.InRange(cam.position.x, 1.5f, 1.9f);
        EngineHost.Drag(new Vector2(1900, 700), new Vector2(1300, 0), 30);
        // Worked limit: 15 − 17.7778 / 2 ≈ 6.11 on x. The next assertion gives 15 / 1.7 − 5 ≈ 3.82
        // on y.
        Assert.Equal(15f - 17.7778f / 2, cam.position.x, 2);
        Assert.Equal(15f / 1.7f - 5f, cam.position.y, 2);
    }

    [Fact]
    public void MapAreasAndRandomPlayersShowWhatTheyAreTold()
    {
        TestKit.Load("MainMenu");
        var played = new List<string>();
        foreach (StageLockAnimation l in S.stageLocks)
        {
            string stage = l.transform.parent.name;
            // Tags each completed Spine animation with the lock's parent name, such as "Stage2",
            // so the stage can be checked later.
            l.GetComponent<SkeletonGraphic>().AnimationState.Complete += e => played.Add(stage + ":" + e);
        }
        Animator[] birds = S.randomBirds.animators;
        // Deactivated before time runs, so the random player's pick of this bird must be skipped.
        birds[1].gameObject.SetActive(false);
        EngineHost.RunSeconds(8);
        Assert.NotEmpty(played);
        Assert.All(played, p => Assert.EndsWith(":lock_idle", p)); // locked stages idle as locked
        Assert.Contains("bird_fly", birds[0].Played);
        Assert.Empty(birds[1].Played); // an inactive pick is skipped
        // Switching the third lock to its unlocked idle returns 2. The random idles that follow
        // must keep using that state.
        Assert.Equal(2f, S.stageLocks[2].PlayIdleActiveAnimation());
        played.Clear();
        EngineHost.RunSeconds(20);
        Assert.Contains("Stage2:unlock_idle", played); // random idles keep the state last set
        Assert.DoesNotContain("Stage2:lock_idle", played);

        AreaBase area = S.areas[1];
        // Fading in over 0.5 s starts the active look at alpha 0, and the inactive look stays on
        // until the fade ends.
        area.SetActiveArea(true, 0.5f);
        Assert.Equal(0f, area.activeState.GetComponent<CanvasGroup>().alpha);
        Assert.True(On(area.inActiveState));
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(1f, area.activeState.GetComponent<CanvasGroup>().alpha);
        Assert.False(On(area.inActiveState));
        // Setting an area inactive shows its inactive look at once and makes its button
        // non-interactable.
        S.areas[0].SetActiveArea(false, 0.5f);
        Assert.True(On(S.areas[0].inActiveState));
        Assert.False(S.areas[0].GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void FriendAvatarsShowDownloadedImagesAndLeaveBadSlotsHidden()
    {
        TestKit.Load("MainMenu");
        // Binding to port 0 lets the system pick a free loopback port. The listener is stopped so
        // that HttpListener can use the port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        // A PNG's signature and header (3 x 2): enough for its size to be read.
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 3, 0, 0, 0, 2, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
        var server = new HttpListener();
        server.Prefixes.Add(root);
        server.Start();
        int served = 0;
        // Serves the PNG with 200 only for /friend.png, and serves 404 for /missing.png. Any other
        // path gets an HTML body with 200. Each answered request is counted.
        Task.Run(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = server.GetContext();
                    string path = c.Request.Url.AbsolutePath;
                    byte[] body = path == "/friend.png" ? png : Encoding.ASCII.GetBytes("<html>not here</html>");
                    c.Response.StatusCode = path == "/missing.png" ? 404 : 200;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                    Interlocked.Increment(ref served);
                }
            }
            catch (Exception) { } // the listener stopped
        });
        try
        {
            // Stage 1 receives three URLs for its two avatar slots.
            S.mapMenuSocial.ShowImages(1, new List<string> { root + "friend.png", root + "missing.png", root + "dropped.png" });
            // The second URL points at port 1, where the connection is refused and no request
            // reaches the server.
            S.mapMenuSocial.ShowImages(2, new List<string> { root + "page.html", "http://127.0.0.1:1/refused.png" });
            // Polls for up to 2000 rounds of 5 ms plus a frame, until three requests have been
            // served and at least two load failures have been logged.
            for (int i = 0; i < 2000 && (served < 3 || Logged("Load image failed").Count < 2); i++) { Thread.Sleep(5); EngineHost.Step(1); }
            // A few more frames let the finished downloads be applied to the avatars.
            for (int i = 0; i < 20; i++) { Thread.Sleep(5); EngineHost.Step(1); }
            AvatarImage[] stage1 = S.stageAvatars[1].avatars, stage2 = S.stageAvatars[2].avatars;
            Assert.Equal(3, served); // the URL past the slots is never asked for
            Assert.True(On(stage1[0]));
            // The texture takes its 3 × 2 size from the PNG header served above.
            Assert.Equal(new Vector2(3, 2), new Vector2(stage1[0].avatar.sprite.texture.width, stage1[0].avatar.sprite.texture.height));
            Assert.False(On(stage1[1])); // 404
            Assert.False(On(stage2[0])); // not an image
            Assert.False(On(stage2[1])); // refused
            // Resetting hides the avatar that had been shown.
            S.mapMenuSocial.ResetImages();
            Assert.False(On(stage1[0]));
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void OfferCountsDownThenShowsItsClosedLook()
    {
        int duration = RemoteSettingsConfig.FirstTimePurchaseDuration;
        // Shortens the offer to 3 s. The finally block restores the saved value for later tests.
        RemoteSettingsConfig.FirstTimePurchaseDuration = 3;
        try
        {
            TestKit.Load("MainMenu");
            Assert.True(On(S.offer.disableObject));
            Assert.False(On(S.offer.enableObject));
            // Right after the load the countdown reads 00:02, not 00:03.
            Assert.Equal("00:02", S.offer.countDownUI.GetComponent<TextMeshProUGUI>().text);
            EngineHost.RunSeconds(2.1f);
            Assert.False(On(S.offer.disableObject));
            Assert.True(On(S.offer.enableObject));
            long reopen = HAUtilities.Instance.GetCurrentTimeStamp() + RemoteSettingsConfig.FirstTimePurchaseReOpenDuration;
            // After the offer closes, the reopen time is set to now plus the reopen duration, with
            // 5 s of slack for elapsed time.
            Assert.InRange(PlayerPrefsManager.GetFirstTimePurchaseReopenTimeStamp(), reopen - 5, reopen);
        }
        finally
        {
            RemoteSettingsConfig.FirstTimePurchaseDuration = duration;
        }
    }

    [Fact]
    public void OfferWaitsToReopenThenRunsAgainAndStaysHiddenOncePurchased()
    {
        TestKit.Load("MainMenu");
        long now = HAUtilities.Instance.GetCurrentTimeStamp();
        // The offer ended 10 s ago, and reopening is an hour away.
        PlayerPrefsManager.SetFirstTimePurchaseTimeStampToEnd(now - 10);
        PlayerPrefsManager.SetFirstTimePurchaseReOpenTimeStamp(now + 3600);
        SceneManager.LoadScene("MainMenu");
        EngineHost.Step(1);
        // While waiting to reopen, only the closed look shows.
        Assert.False(On(S.offer.disableObject));
        Assert.True(On(S.offer.enableObject));

        // Once the reopen time is past, a reload starts the offer again. Its new end lies one
        // duration from now, give or take 5 s.
        PlayerPrefsManager.SetFirstTimePurchaseReOpenTimeStamp(now - 1);
        SceneManager.LoadScene("MainMenu");
        EngineHost.Step(1);
        Assert.True(On(S.offer.disableObject));
        Assert.InRange(PlayerPrefsManager.GetFirstTimePurchaseTimeStampToEnd() - now, RemoteSettingsConfig.FirstTimePurchaseDuration, RemoteSettingsConfig.FirstTimePurchaseDuration + 5);

        PlayerPrefsManager.SetInt("first_time_purchase", 1); // this test's own purchase
        SceneManager.LoadScene("MainMenu");
        EngineHost.Step(1);
        // A recorded purchase hides both looks, whatever the timestamps say.
        Assert.False(On(S.offer.disableObject));
        Assert.False(On(S.offer.enableObject));
    }

    [Fact]
    public void DailyBonusCellShowsItsCheckAndReward()
    {
        TestKit.Load("MainMenu");
        DailyBonusItem cell = S.dailyBonusItem;
        cell.SetTitle("Ngày 1");
        cell.Checked(true);
        Assert.Equal("Ngày 1", cell.day.text);
        Assert.True(On(cell.checkedIcon));
        // With the cell's default reward the text is "+100".
        Assert.Equal("+100", cell.reward.text);
        // Cases: rubies alone give "+5"; gold and rubies give two lines; both zero give "+0".
        foreach (var (gold, ruby, text) in new[] { (0, 5, "+5"), (100, 5, "+100 golds\n+5 rubys"), (0, 0, "+0") })
        {
            cell.opCoin = new OpCoin(gold, ruby);
            cell.Checked(false);
            Assert.Equal(text, cell.reward.text);
        }
        Assert.False(On(cell.checkedIcon));
    }

    [Fact]
    public void MessageBoxTypesThenATapCompletesIt_AndADialogueHidesOnATap()
    {
        LoadForTaps();
        DialogScript box = S.dialogController.dialog;
        var done = new List<DialogScript>();
        DialogController.Instance.ShowDialog("Bắn!", done.Add);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("Bắn!", box.txtDialog.text);
        // After 0.2 s only part of the 4-character text is visible.
        Assert.InRange(box.txtDialog.maxVisibleCharacters, 1, 3);
        EngineHost.Tap(Center); // while typing: the whole text at once
        Assert.True(On(box));
        Assert.Equal(4, box.txtDialog.maxVisibleCharacters);
        // The arrow animation plays once the text is complete.
        Assert.Equal(new[] { "dialog_arrow" }, box.transform.Find("Arrow").GetComponent<Animator>().Played);
        EngineHost.Tap(Center);
        // The second tap closes the box and passes that same box to the callback, exactly once.
        Assert.Equal(new[] { box }, done);
        Assert.False(On(box));

        Dialogue closed = null;
        S.dialogue.gameObject.SetActive(true);
        // A tap on an active Dialogue hands it to OnDialogueCompleted and hides it.
        S.dialogue.OnDialogueCompleted = d => closed = d;
        EngineHost.Tap(Center);
        Assert.Same(S.dialogue, closed);
        Assert.False(On(S.dialogue));
    }

    [Fact]
    public void DialoguePlaysItsLinesAndATapSkipsOrAdvances()
    {
        LoadForTaps();
        DialogueSystem d = S.dialogueSystem;
        int ended = 0;
        // Plays dialogue 0, and ended counts its end callback.
        DialogueManager.Instance.ShowDialogue(0, () => ended++);
        EngineHost.RunSeconds(0.2f);
        Assert.True(On(d.panelLeft));
        Assert.False(On(d.panelRight));
        // The name shows on the left panel while the message types into textMessageRight. After
        // 0.2 s only 2 to 6 characters are in.
        Assert.Equal("Ông Ba", d.textNameLeft.text);
        Assert.InRange(d.textMessageRight.text.Length, 2, 6);
        EngineHost.Tap(Center); // skip: the rest at once
        EngineHost.RunSeconds(0.1f);
        Assert.Equal("Zombie đang tới!", d.textMessageRight.text);
        EngineHost.Tap(Center); // next line, on the right
        EngineHost.RunSeconds(1f);
        Assert.True(On(d.panelRight));
        Assert.False(On(d.panelLeft));
        Assert.Equal("Lan", d.textNameRight.text);
        // The right icon comes from icons[1] of dialogue component 0.
        Assert.Same(S.dialogueManager.dialogueComponents[0].icons[1], d.iconCharacterRight.overrideSprite);
        Assert.Equal("Nạp đạn đi!", d.textMessageLeft.text);
        Assert.Equal(0, ended);
        // The tap on the last line ends the dialogue: the callback runs once and the panel hides.
        EngineHost.Tap(Center);
        Assert.Equal(1, ended);
        Assert.False(On(d.dialoguePanelParent));
    }

    [Fact]
    public void ATriggeredDialogueEndsOnce_KeepsQuotes_AndASecondTapWhileSkippingKeepsTheLine()
    {
        LoadForTaps();
        DialogueSystem d = S.dialogueSystem;
        DialogueTrigger trigger = UnityEngine.Object.FindObjectOfType<DialogueTrigger>();
        // The JSON escapes decode to a message holding quotes and a backslash, which must reach
        // the text unchanged.
        trigger.textFile = new TextAsset("[{\"name\":\"Lan\",\"message\":\"\\\"Chạy!\\\" \\\\ đi\",\"avatarId\":1,\"avatarPosition\":0}," +
            "{\"name\":\"Ông Ba\",\"message\":\"Ừ\",\"avatarId\":0,\"avatarPosition\":1}]");
        int ended = 0;
        trigger.OnEndDialogue = () => ended++;
        // A collider tagged TopBound, the tag the trigger is given here.
        Collider contact = new GameObject("Player") { tag = "TopBound" }.AddComponent<Collider>();
        // OnTriggerEnter is non-public, so it is called through reflection.
        var enter = typeof(DialogueTrigger).GetMethod("OnTriggerEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        enter.Invoke(trigger, new object[] { contact });
        enter.Invoke(trigger, new object[] { contact }); // entered again while it runs
        EngineHost.Tap(Center);
        // A second tap during the skip must not jump to the next line.
        EngineHost.Tap(Center); // still waiting on the letter typed before the skip
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("\"Chạy!\" \\ đi", d.textMessageRight.text);
        EngineHost.Tap(Center);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal("Ừ", d.textMessageLeft.text);
        EngineHost.Tap(Center);
        // Entering twice still ends the dialogue once.
        Assert.Equal(1, ended);
        Assert.False(On(d.dialoguePanelParent));
    }

    [Fact]
    public void ButtonTutForwardsItsFakeButtonToTheRealOneAndCompletes()
    {
        LoadForTaps();
        Vector3 real = S.tutTargetButton.transform.position;
        int realClicks = 0;
        S.tutTargetButton.onClick.AddListener(() => realClicks++);
        // The tutorial places its fake button exactly on the real one.
        Assert.Equal(real, S.buttonTut.fakeButton.transform.position);
        EngineHost.Tap(real); // the fake button lies on top
        Assert.Equal(1, realClicks);
        Assert.False(On(S.buttonTut));
        // Completion is saved under TUT_MENU_BUTTON.
        Assert.Equal(1, PlayerPrefs.GetInt("TUT_MENU_BUTTON"));

        // Completed, a new start shows it no more and a plain tap opens the list.
        EngineHost.Reset();
        Scenes.RegisterAll();
        // Marks the tutorial done before the scene starts, so it stays hidden on load.
        PlayerPrefs.SetInt("TUT_MENU_BUTTON", 1);
        SceneManager.LoadScene("MainMenu");
        // Waits out the protect screen before tapping.
        EngineHost.RunSeconds(2.2f);
        Assert.False(On(S.buttonTut));
        EngineHost.Tap(S.tutTargetButton.transform.position);
        // One frame lets the quest list build before its items are counted.
        EngineHost.Step();
        Assert.Equal(7, GameQuestManager.Instance.questGrid.GetComponentsInChildren<ListQuestItem>().Length);
    }

    [Fact]
    public void FingerTutShowsItsPartsInOrder()
    {
        TestKit.Load("MainMenu");
        FingerTut tut = S.fingerTut;
        GameObject[] parts = { tut.holeBG, tut.finger, tut.dialog, tut.txtMsg.gameObject };
        var shown = new List<string>();
        // Cumulative times 0.45, 0.55, 0.65, 1.15 and 1.65 s. Nothing shows at 0.45; the hole is
        // on by 0.55, the finger by 0.65, the dialog by 1.15 and the text by 1.65.
        foreach (float t in new[] { 0.45f, 0.1f, 0.1f, 0.5f, 0.5f })
        {
            EngineHost.RunSeconds(t);
            shown.Add(string.Concat(Array.ConvertAll(parts, p => On(p) ? "1" : "0")));
        }
        Assert.Equal(new[] { "0000", "1000", "1100", "1110", "1111" }, shown);
        Assert.Equal("Chạm vào đây", tut.txtMsg.text);
    }
}
