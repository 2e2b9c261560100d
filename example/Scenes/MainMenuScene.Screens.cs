/*
 * Builds the main menu's on-screen parts in code after the meta part, keeping each in a public
 * static field. BuildScreens makes a screens canvas and then, in order, the maps, the first-time
 * offer, a daily bonus cell, the tutorials, the dialogues, the exit and rate dialogs, and a
 * loading screen on its own top canvas. The maps part links the overlay map to a drag component
 * over its viewport and the world-space map to a drag mover on meta's camera. The tutorials part
 * hooks ButtonMissions to meta's quest manager, so both depend on meta having run. Label and Btn
 * make the texts and buttons, tagging those given a key with a localized item. TraceScreens prints
 * dialog, menu and localization events, and on each MainMenu load it prints the offer's state and
 * every spine completion.
 */
using System;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// MainMenu part "screens", built after "meta" (it adds the map's drag mover to meta's camera): the map
/// (an overlay map dragged in its viewport, a world-space map the camera is dragged over, stages with their
/// lock, status, stars and friends' avatars), the dialogs, the loading screen, the first-time purchase offer,
/// a daily bonus cell, the dialogues and the tutorials. Labels carry localized keys (Resources/Languages).
/// </summary>
public static partial class MainMenuScene
{
    public static Canvas screensCanvas;
    public static ExitMenu exitMenu;
    public static RateMenu rateMenu;
    public static LoadingController loadingController;
    public static DragAndMoveMap dragMap;
    public static Canvas worldMapCanvas;
    public static CameraDragMover cameraDragMover;
    /// <summary>
    /// Per-stage arrays with three entries each, where index i is stage i on the map; BuildMaps
    /// fills them, and mapMenuSocial is given stageAvatars.
    /// </summary>
    public static AreaBase[] areas = new AreaBase[3];
    public static StageLockAnimation[] stageLocks = new StageLockAnimation[3];
    public static StatusUI[] stageStatus = new StatusUI[3];
    public static StarAnimController[] stageStars = new StarAnimController[3];
    public static FriendAvatars[] stageAvatars = new FriendAvatars[3];
    public static MapMenuSocial mapMenuSocial;
    public static RandomPlayAnimationControl randomBirds;
    public static RandomPlaySpineGraphicAnimation randomZombies;
    public static FirstTimePurchaseCountDownController offer;
    public static DailyBonusItem dailyBonusItem;
    public static DialogController dialogController;
    public static DialogueManager dialogueManager;
    public static DialogueSystem dialogueSystem;
    public static Dialogue dialogue;
    public static Button tutTargetButton;
    public static ButtonTut buttonTut;
    public static FingerTut fingerTut;

    /// <summary>
    /// The reference frame for all positions: Center is the middle and Full the whole of a 1920 by
    /// 1080 layout. Child positions are given in this same frame, which is why a child often
    /// repeats its parent's position.
    /// </summary>
    static readonly Vector2 Center = new Vector2(960, 540), Full = new Vector2(1920, 1080);

    /// <summary>
    /// Two dialogue lines as JSON, each with a name, message, avatarId and avatarPosition. The ids
    /// 0 and 1 line up with the two icons BuildDialogues passes alongside this text.
    /// </summary>
    const string DialogueJson = "[{\"name\":\"Ông Ba\",\"message\":\"Zombie đang tới!\",\"avatarId\":0,\"avatarPosition\":0}," +
        "{\"name\":\"Lan\",\"message\":\"Nạp đạn đi!\",\"avatarId\":1,\"avatarPosition\":1}]";

    /// <summary>
    /// Order matters where parts depend on each other: BuildMaps needs meta's camera and
    /// BuildTutorials needs meta's quest manager. The loading canvas is made last, at sorting order
    /// 200, above every other canvas here and in meta.
    /// </summary>
    static partial void BuildScreens()
    {
        screensCanvas = SceneKit.Obj("ScreensCanvas").AddComponent<Canvas>();
        // 10 draws it above the world map (-1) and under the quest list (20), the notice (50) and
        // the protect screen (100).
        screensCanvas.sortingOrder = 10;
        Transform screens = screensCanvas.transform;

        BuildMaps(screens);

        // The offer counts down on its "counting" look and shows its "closed" look when over; both start hidden.
        offer = SceneKit.UI<FirstTimePurchaseCountDownController>("FirstTimePurchase", screens, new Vector2(1780, 980), new Vector2(240, 140));
        // The counting and closed looks overlap at the same place and size.
        offer.disableObject = SceneKit.UI<Image>("OfferCounting", offer.transform, new Vector2(1780, 980), new Vector2(240, 140)).gameObject;
        Label("Title", offer.disableObject.transform, new Vector2(1780, 1010), "offer_title");
        // The countdown label is a child of the counting look, so it is visible only while that
        // look is active.
        offer.countDownUI = Label("CountDown", offer.disableObject.transform, new Vector2(1780, 950), null).gameObject.AddComponent<CountDownUI>();
        offer.enableObject = SceneKit.UI<Image>("OfferClosed", offer.transform, new Vector2(1780, 980), new Vector2(240, 140)).gameObject;
        Label("Title", offer.enableObject.transform, new Vector2(1780, 980), "offer_closed");
        offer.disableObject.SetActive(false);
        offer.enableObject.SetActive(false);

        dailyBonusItem = SceneKit.UI<DailyBonusItem>("DailyBonusCell", screens, new Vector2(1780, 160), new Vector2(160, 200));
        dailyBonusItem.icon = SceneKit.UI<Image>("Icon", dailyBonusItem.transform, new Vector2(1780, 170), new Vector2(100, 100));
        // The check mark sits at the icon's top-right, 40 right and 40 up from the icon's middle,
        // and starts hidden.
        dailyBonusItem.checkedIcon = SceneKit.UI<Image>("Checked", dailyBonusItem.transform, new Vector2(1820, 210), new Vector2(40, 40));
        dailyBonusItem.checkedIcon.gameObject.SetActive(false);
        dailyBonusItem.day = Label("Day", dailyBonusItem.transform, new Vector2(1780, 240), null);
        dailyBonusItem.reward = Label("Reward", dailyBonusItem.transform, new Vector2(1780, 90), null);
        // Only the gold part of the cell's opCoin is set.
        dailyBonusItem.opCoin.gold = 100;

        BuildTutorials(screens);
        BuildDialogues(screens);

        // The exit and rate dialogs share one layout: 800 by 500 at the centre, title at y 700,
        // left button at x 800 and right button at x 1120, both at y 400.
        exitMenu = SceneKit.UI<Image>("ExitMenu", screens, Center, new Vector2(800, 500)).gameObject.AddComponent<ExitMenu>();
        exitMenu.DestroyWhenClosed = false;
        Label("Title", exitMenu.transform, new Vector2(960, 700), "exit_title");
        exitMenu.buttonRate = Btn("ButtonRate", exitMenu.transform, new Vector2(800, 400), "rate");
        exitMenu.buttonQuit = Btn("ButtonQuit", exitMenu.transform, new Vector2(1120, 400), "quit");

        rateMenu = SceneKit.UI<Image>("RateMenu", screens, Center, new Vector2(800, 500)).gameObject.AddComponent<RateMenu>();
        rateMenu.DestroyWhenClosed = false;
        Label("Title", rateMenu.transform, new Vector2(960, 700), "rate_title");
        rateMenu.buttonRate = Btn("ButtonRate", rateMenu.transform, new Vector2(800, 400), "rate");
        rateMenu.buttonClose = Btn("ButtonClose", rateMenu.transform, new Vector2(1120, 400), "later");

        // The loading screen keeps itself (and its menu, a child) across scene loads.
        Canvas loadingCanvas = SceneKit.Obj("LoadingCanvas").AddComponent<Canvas>();
        loadingCanvas.sortingOrder = 200;
        loadingController = loadingCanvas.gameObject.AddComponent<LoadingController>();
        // Full-screen and inactive at start, under the topmost canvas so it covers everything
        // while shown.
        loadingController.loadingMenu = SceneKit.UI<Image>("LoadingMenu", loadingCanvas.transform, Center, Full).gameObject.AddComponent<LoadingMenu>();
        Label("Text", loadingController.loadingMenu.transform, Center, "loading");
        loadingController.loadingMenu.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds two maps: an overlay map of three stages on a viewport canvas, and a world-space map
    /// drawn under the screens. Stage 0 is the only one built open; stages 1 and 2 start closed
    /// with their lock shown.
    /// </summary>
    static void BuildMaps(Transform screens)
    {
        // The overlay map is bigger than its viewport (a canvas of the left half) and is dragged within it.
        RectTransform viewport = SceneKit.UI("MapViewport", screens, new Vector2(480, 540), new Vector2(960, 1080));
        Canvas viewportCanvas = viewport.gameObject.AddComponent<Canvas>();
        // The map is 1440 by 1620 inside a 960 by 1080 viewport, 1.5 times each side, which leaves
        // 480 across and 540 down to drag over.
        RectTransform map = SceneKit.UI<Image>("Map", viewport, new Vector2(480, 540), new Vector2(1440, 1620)).rectTransform;
        dragMap = map.gameObject.AddComponent<DragAndMoveMap>();
        // The drag component is given the viewport's own canvas rather than the screens canvas.
        dragMap.canvasParent = viewportCanvas;
        mapMenuSocial = map.gameObject.AddComponent<MapMenuSocial>();
        mapMenuSocial.StageAvatars = stageAvatars;

        // One skeleton asset is shared by all three locks; its unlock, lock_idle and unlock_idle
        // animations last 1, 1.5 and 2.
        SkeletonDataAsset lockData = new SkeletonDataAsset { animations = { { "unlock", 1f }, { "lock_idle", 1.5f }, { "unlock_idle", 2f } } };
        Sprite statusOn = SceneKit.Sprite("stage_open"), statusOff = SceneKit.Sprite("stage_closed");
        for (int i = 0; i < 3; i++)
        {
            // Stages climb diagonally: (200, 300), (480, 600) and (760, 900) for i from 0 to 2.
            Vector2 p = new Vector2(200 + 280 * i, 300 + 300 * i);
            Transform stage = SceneKit.UI<Image>("Stage" + i, map, p, new Vector2(160, 160)).transform;
            stage.gameObject.AddComponent<Button>();
            GameObject on = SceneKit.UI<Image>("Active", stage, p, new Vector2(160, 160)).gameObject;
            on.AddComponent<CanvasGroup>();
            GameObject off = SceneKit.UI<Image>("Inactive", stage, p, new Vector2(160, 160)).gameObject;
            // Only stage 0 starts with its active look; the others show the inactive look and also
            // their lock below.
            on.SetActive(i == 0);
            off.SetActive(i != 0);
            areas[i] = stage.gameObject.AddComponent<AreaBase>();
            areas[i].activeState = on;
            areas[i].inActiveState = off;

            SkeletonGraphic lockGraphic = SceneKit.UI<SkeletonGraphic>("Lock", stage, p + new Vector2(0, -40), new Vector2(80, 80));
            lockGraphic.skeletonDataAsset = lockData;
            stageLocks[i] = lockGraphic.gameObject.AddComponent<StageLockAnimation>();
            // Each of the lock's three states is tied to one of the shared asset's animation
            // names.
            stageLocks[i].animationActive = "unlock";
            stageLocks[i].animationNonActive = "lock_idle";
            stageLocks[i].animationIdleActive = "unlock_idle";
            lockGraphic.gameObject.SetActive(i != 0);

            // The status badge sits 60 right and 60 up from the stage's middle, and the stars sit
            // 100 above it.
            stageStatus[i] = SceneKit.UI<Image>("Status", stage, p + new Vector2(60, 60), new Vector2(40, 40)).gameObject.AddComponent<StatusUI>();
            stageStatus[i].enableSprite = statusOn;
            stageStatus[i].disableSprite = statusOff;
            stageStars[i] = SceneKit.UI<Image>("Stars", stage, p + new Vector2(0, 100), new Vector2(120, 40)).gameObject.AddComponent<StarAnimController>();
            stageStars[i].gameObject.AddComponent<Animator>();

            // Two friend slots per stage, hidden until an avatar arrives.
            stageAvatars[i] = SceneKit.Add<FriendAvatars>("Avatars", stage);
            stageAvatars[i].avatars = new AvatarImage[2];
            for (int j = 0; j < 2; j++)
            {
                // Slots sit 110 below the stage, 50 to its left and right; for stage 0 that is
                // (150, 190) and (250, 190).
                Vector2 q = p + new Vector2(-50 + 100 * j, -110);
                AvatarImage slot = SceneKit.UI<AvatarImage>("Slot" + j, stageAvatars[i].transform, q, new Vector2(60, 60));
                slot.avatar = SceneKit.UI<Image>("Avatar", slot.transform, q, new Vector2(60, 60));
                slot.gameObject.SetActive(false);
                stageAvatars[i].avatars[j] = slot;
            }
        }

        // Given all three stage locks and an interval range of 2 to 4.
        RandomPlayLockStageAnimations randomLocks = SceneKit.Add<RandomPlayLockStageAnimations>("RandomLocks", map);
        randomLocks.lockAnimations = stageLocks;
        randomLocks.intervalRange = new Vector2(2, 4);

        randomBirds = SceneKit.Add<RandomPlayAnimationControl>("RandomBirds", map);
        randomBirds.animationName = "bird_fly";
        randomBirds.intervalRange = new Vector2(1, 3);
        randomBirds.animators = new Animator[2];
        SkeletonDataAsset zombieData = new SkeletonDataAsset { animations = { { "zombie_shake", 1.2f } } };
        randomZombies = SceneKit.Add<RandomPlaySpineGraphicAnimation>("RandomZombies", map);
        randomZombies.animationName = "zombie_shake";
        randomZombies.intervalRange = new Vector2(2, 5);
        randomZombies.animators = new SkeletonGraphic[2];
        // Birds sit at x 100 and 700 near the top (y 900), and zombies at x 300 and 700 near the
        // bottom (y 150). Both zombies share one skeleton asset.
        for (int i = 0; i < 2; i++)
        {
            randomBirds.animators[i] = SceneKit.UI<Image>("Bird" + i, map, new Vector2(100 + 600 * i, 900), new Vector2(60, 40)).gameObject.AddComponent<Animator>();
            randomZombies.animators[i] = SceneKit.UI<SkeletonGraphic>("Zombie" + i, map, new Vector2(300 + 400 * i, 150), new Vector2(100, 140));
            randomZombies.animators[i].skeletonDataAsset = zombieData;
        }

        // The world map lies on a world-space canvas (30 x 20 units) drawn under the screens; dragging it
        // moves meta's camera within its bounds.
        worldMapCanvas = SceneKit.Obj("WorldMapCanvas").AddComponent<Canvas>();
        worldMapCanvas.renderMode = RenderMode.WorldSpace;
        worldMapCanvas.sortingOrder = -1;
        RectTransform worldRect = (RectTransform)worldMapCanvas.transform;
        worldRect.position = Vector3.zero;
        worldRect.sizeDelta = new Vector2(3000, 2000);
        // The 0.01 scale turns the canvas's 3000 by 2000 into world units, placed at the origin in
        // front of meta's camera at z -10.
        worldRect.localScale = new Vector3(0.01f, 0.01f, 1f);
        RectTransform worldMap = SceneKit.UI<Image>("WorldMap", worldRect, Vector2.zero, new Vector2(3000, 2000)).rectTransform;
        // The world map takes UI events through CanvasUIEvents, and the drag mover on the camera
        // is handed this rect and its canvas.
        worldMap.gameObject.AddComponent<CanvasUIEvents>();
        cameraDragMover = mainCamera.gameObject.AddComponent<CameraDragMover>();
        cameraDragMover.rectTransform = worldMap;
        cameraDragMover.canvas = worldMapCanvas;
    }

    /// <summary>
    /// ButtonMissions both opens the quest list and is the button tutorial's target; that
    /// tutorial's fake button sits at the centre. The finger tutorial's four parts start hidden.
    /// </summary>
    static void BuildTutorials(Transform screens)
    {
        tutTargetButton = Btn("ButtonMissions", screens, new Vector2(1560, 160), null);
        // Needs meta's questManager to exist, so BuildQuests has to have run first; if it is null,
        // this call throws.
        tutTargetButton.onClick.AddListener(questManager.ShowQuestList);
        buttonTut = SceneKit.Add<ButtonTut>("ButtonTut", screens);
        buttonTut.tutType = TUT_TYPE.MENU_BUTTON;
        buttonTut.button = tutTargetButton;
        buttonTut.fakeButton = Btn("FakeButton", buttonTut.transform, Center, null);

        // The finger tutorial's parts appear one after another; its dim backdrop lets taps through.
        fingerTut = SceneKit.Add<FingerTut>("FingerTut", screens);
        fingerTut.tutType = TUT_TYPE.FINGER;
        Image hole = SceneKit.UI<Image>("HoleBG", fingerTut.transform, Center, Full);
        hole.raycastTarget = false;
        fingerTut.holeBG = hole.gameObject;
        fingerTut.finger = SceneKit.UI<Image>("Finger", fingerTut.transform, new Vector2(1500, 260), new Vector2(80, 80)).gameObject;
        fingerTut.dialog = SceneKit.UI<Image>("Dialog", fingerTut.transform, new Vector2(1300, 400), new Vector2(400, 120)).gameObject;
        fingerTut.txtMsg = Label("Message", fingerTut.transform, new Vector2(1300, 400), "tut_tap_here");
        foreach (GameObject part in new[] { fingerTut.holeBG, fingerTut.finger, fingerTut.dialog, fingerTut.txtMsg.gameObject })
        {
            part.SetActive(false);
        }
    }

    /// <summary>
    /// Builds three dialogue setups that share the same two icons and JSON: a dialogue system with
    /// left and right panels, a dialogue manager with one component using delayShowMessage 0.05,
    /// and a trigger. It then builds the message box and a full-screen Dialogue, all starting
    /// inactive.
    /// </summary>
    static void BuildDialogues(Transform screens)
    {
        Sprite[] icons = { SceneKit.Sprite("avatar_old_man"), SceneKit.Sprite("avatar_girl") };
        // TextAsset's string constructor wraps the JSON text for components that take a TextAsset.
        TextAsset lines = new TextAsset(DialogueJson);

        dialogueSystem = SceneKit.Add<DialogueSystem>("DialogueSystem", screens);
        // The panels sit in a full-screen parent that starts hidden. The left and right panels
        // share one place and size, 1600 by 300 low on the screen, with the icon and name at the
        // panel's left or right end.
        dialogueSystem.dialoguePanelParent = SceneKit.UI<Image>("DialoguePanel", screens, Center, Full).gameObject;
        Transform panels = dialogueSystem.dialoguePanelParent.transform;
        dialogueSystem.panelLeft = SceneKit.UI<Image>("PanelLeft", panels, new Vector2(960, 200), new Vector2(1600, 300)).gameObject;
        dialogueSystem.iconCharacterLeft = SceneKit.UI<Image>("Icon", dialogueSystem.panelLeft.transform, new Vector2(300, 200), new Vector2(200, 200));
        dialogueSystem.textNameLeft = Label("Name", dialogueSystem.panelLeft.transform, new Vector2(300, 330), null);
        dialogueSystem.textMessageRight = Label("Message", dialogueSystem.panelLeft.transform, new Vector2(1000, 200), null);
        dialogueSystem.panelRight = SceneKit.UI<Image>("PanelRight", panels, new Vector2(960, 200), new Vector2(1600, 300)).gameObject;
        dialogueSystem.iconCharacterRight = SceneKit.UI<Image>("Icon", dialogueSystem.panelRight.transform, new Vector2(1620, 200), new Vector2(200, 200));
        dialogueSystem.textNameRight = Label("Name", dialogueSystem.panelRight.transform, new Vector2(1620, 330), null);
        dialogueSystem.textMessageLeft = Label("Message", dialogueSystem.panelRight.transform, new Vector2(900, 200), null);
        dialogueSystem.dialoguePanelParent.SetActive(false);

        dialogueManager = SceneKit.Add<DialogueManager>("DialogueManager", screens);
        dialogueManager.dialogueComponents = new[] { new DialogueComponent { icons = icons, textFile = lines, delayShowMessage = 0.05f } };
        // Started by a 3D trigger contact tagged TopBound (the stand-in has no 3D physics to make one).
        DialogueTrigger trigger = SceneKit.Add<DialogueTrigger>("DialogueTrigger", screens);
        trigger.icons = icons;
        trigger.textFile = lines;

        // The message box: typed text with an arrow once typed; a tap on the box completes it.
        dialogController = SceneKit.Add<DialogController>("DialogController", screens);
        // The Button on this full-screen dialog covers the whole screen.
        dialogController.dialog = SceneKit.UI<Image>("Dialog", screens, Center, Full).gameObject.AddComponent<DialogScript>();
        dialogController.dialog.button = dialogController.dialog.gameObject.AddComponent<Button>();
        dialogController.dialog.txtDialog = Label("Text", dialogController.dialog.transform, new Vector2(960, 250), null);
        TeleTypeEffect typing = dialogController.dialog.txtDialog.gameObject.AddComponent<TeleTypeEffect>();
        DialogArrowScript arrow = SceneKit.UI<Image>("Arrow", dialogController.dialog.transform, new Vector2(1600, 150), new Vector2(40, 40)).gameObject.AddComponent<DialogArrowScript>();
        arrow.gameObject.AddComponent<Animator>();
        // The arrow is handed the same TeleTypeEffect that types the dialog text.
        arrow.teleTypeEffect = typing;
        dialogController.dialog.gameObject.SetActive(false);

        dialogue = SceneKit.UI<Image>("Dialogue", screens, Center, Full).gameObject.AddComponent<Dialogue>();
        // Its screen button sits on the same full-screen object.
        dialogue.screenButton = dialogue.gameObject.AddComponent<Button>();
        dialogue.gameObject.SetActive(false);
    }

    /// <summary>A text; with a key, a localized label.</summary>
    static TextMeshProUGUI Label(string name, Transform parent, Vector2 p, string key)
    {
        // Every label is 300 by 60 and lets taps through, so a label on a button does not take the
        // button's clicks.
        TextMeshProUGUI text = SceneKit.UI<TextMeshProUGUI>(name, parent, p, new Vector2(300, 60));
        text.raycastTarget = false;
        // With a null key the text stays plain, to be filled by code.
        if (key != null) text.gameObject.AddComponent<LocalizedTextMeshProUGUIItem>().localizedKey = key;
        return text;
    }

    static Button Btn(string name, Transform parent, Vector2 p, string key)
    {
        // The Image gives the button its graphic and a 200 by 100 hit area; the label, if any,
        // sits at the same point.
        Button button = SceneKit.UI<Image>(name, parent, p, new Vector2(200, 100)).gameObject.AddComponent<Button>();
        if (key != null) Label("Label", button.transform, p, key);
        return button;
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Adds log lines for screen events. The sceneLoaded handler, added on each call, reports the
    /// offer and hooks spine completions on every MainMenu load.
    /// </summary>
    static partial void TraceScreens()
    {
        Watch<Event_DialogOpened>(e => e.dialog.name);
        Watch<Event_MenuOpened>(e => e.menu.name);
        Watch<OnMainMenuVisible>(e => "map areas listening");
        Watch<OnMainMenuInvisible>(e => "map areas listening");
        Watch<OnLocalizationChange>(e => "exit_title = " + LocalizedSystem.Instance.GetText("exit_title"));
        // The map's spine animations have no event of the game's: print their completions.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "MainMenu") return;
            FirstTimePurchaseCountDownController offer = MainMenuScene.offer;
            // Prints counting with the countdown text if the counting look is active, closed if
            // the closed look is, and hidden otherwise.
            Console.WriteLine("[screens] first-time offer: " + (offer.disableObject.activeSelf ? "counting " + offer.countDownUI.GetComponent<TMP_Text>().text
                : offer.enableObject.activeSelf ? "closed" : "hidden") + "; label offer_title = " + LocalizedSystem.Instance.GetText("offer_title"));
            // Each SkeletonGraphic found gets a new Complete handler on every load. Its name is
            // captured once as parent/child, e.g. Stage1/Lock or Map/Zombie0.
            foreach (SkeletonGraphic g in UnityEngine.Object.FindObjectsOfType<SkeletonGraphic>())
            {
                string name = g.transform.parent.name + "/" + g.name;
                g.AnimationState.Complete += entry => Console.WriteLine("[spine] " + name + " played " + entry);
            }
        };
    }
}
