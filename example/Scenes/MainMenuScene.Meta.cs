/*
 * Builds the main menu scene's base objects and its meta objects in code, keeping each in a public
 * static field so the screens part and the trace code can reach it. BuildMeta makes the camera,
 * canvas, event system, sound manager, main menu and the protect screen handed to the menu scene
 * manager, then calls BuildUpgraders and BuildQuests in that order. The upgraders get fixed costs
 * and new prefabs. The quest manager gets seven quests, a notice panel and a quest list whose row
 * prefab BuildQuestRow assembles, with private fields filled by reflection through Set. TraceMeta,
 * in the Scenes part, prints money, volume and upgrade events, and on every MainMenu load adds a
 * MenuWatch that prints protect screen, button tutorial and quest list state whenever it changes.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// MainMenu part "meta", built first: the scene's base (camera, canvas, event system, sound, the
/// boot manager with its protect screen, the main menu) and the meta objects (upgraders, quests).
/// </summary>
public static partial class MainMenuScene
{
    /// <summary>
    /// Shared with the screens part, which adds the map's drag mover to this camera, so BuildMeta
    /// has to run before the map is built.
    /// </summary>
    public static Camera mainCamera;
    public static Canvas canvas;
    public static EventSystem eventSystem;
    public static SoundManager soundManager;
    public static MenuSceneManager menuSceneManager;
    /// <summary>
    /// Built inactive here; MenuSceneManager is given this same object, and MenuWatch reads its
    /// active state back through that manager.
    /// </summary>
    public static GameObject protectScreen;
    public static MainMenu mainMenu;

    public static AK47Upgrader ak47Upgrader;
    public static AnacondaUpgrader anacondaUpgrader;
    public static BarretM82A1Upgrader barretUpgrader;
    public static GeneralWeaponUpgrader m4a1Upgrader;
    public static BarrierUpgrader barrierUpgrader;
    /// <summary>
    /// One upgrader per grenade type, in the order normal, ice, fire, as listed in BuildUpgraders.
    /// </summary>
    public static BaseItemUpgrader<BaseItemInfor>[] grenadeUpgraders;
    /// <summary>This load's copy; after a reload it gives way to the first one: use GameQuestManager.Instance.</summary>
    public static GameQuestManager questManager;

    /// <summary>
    /// Creates objects in a fixed order: camera, canvas and event system, then the menu and protect
    /// screen, then upgraders and quests. The quest manager made last is what the screens part
    /// wires ButtonMissions to.
    /// </summary>
    static partial void BuildMeta()
    {
        mainCamera = SceneKit.Add<Camera>("Main Camera", null, new Vector3(0, 0, -10));
        // The MainCamera tag is what Unity's Camera.main looks up, so any code using Camera.main
        // finds this camera.
        mainCamera.gameObject.tag = "MainCamera";

        canvas = SceneKit.Obj("Canvas").AddComponent<Canvas>();
        eventSystem = SceneKit.Add<EventSystem>("EventSystem");

        soundManager = SceneKit.Add<SoundManager>("SoundManager");
        soundManager.menuMusic = SceneKit.Clip("menuMusic", 60f);
        soundManager.soundButton = SceneKit.Clip("soundButton");
        soundManager.soundStar = SceneKit.Clip("soundStar");

        mainMenu = SceneKit.UI<MainMenu>("MainMenu", canvas.transform, Center, Full);
        mainMenu.DestroyWhenClosed = false;

        // The protect screen sits on its own canvas drawn above the menu: it takes every tap while shown.
        Canvas protectCanvas = SceneKit.Obj("ProtectCanvas").AddComponent<Canvas>();
        // 100 draws it above the screens canvas (10), the quest list (20) and the quest notice
        // (50), but under the loading canvas (200).
        protectCanvas.sortingOrder = 100;
        protectScreen = SceneKit.UI<Image>("ProtectScreen", protectCanvas.transform, Center, Full).gameObject;
        protectScreen.SetActive(false);
        menuSceneManager = SceneKit.Add<MenuSceneManager>("MenuSceneManager");
        // The manager is handed the protect screen directly; MenuWatch later reads it back through
        // this reference.
        menuSceneManager.protectScreen = protectScreen;

        BuildUpgraders();
        BuildQuests();
    }

    static void BuildUpgraders()
    {
        Transform root = SceneKit.Obj("Upgraders").transform;
        // Costs come from WeaponUpgrader. The AK47 at 100 gold has a base cost of 100 and an
        // unlock cost of 1000, and the M4A1 at 50 unlocks at 500.
        ak47Upgrader = WeaponUpgrader<AK47Upgrader, Weapon_AK47>(root, WEAPON_TYPE.AK47, 100);
        anacondaUpgrader = WeaponUpgrader<AnacondaUpgrader, Weapon_AnacondaBlood>(root, WEAPON_TYPE.ANACONDA_BLOOD, 300);
        // Has to follow the WeaponUpgrader call, because that call is what adds the
        // Weapon_AnacondaBlood component to the new prefab.
        anacondaUpgrader.weaponPrefab.GetComponent<Weapon_AnacondaBlood>().rangeAffectInfo = new RangeAffectElectricInfo();
        barretUpgrader = WeaponUpgrader<BarretM82A1Upgrader, Weapon_Barret_M82A1>(root, WEAPON_TYPE.BARRET_M82A1, 400);
        m4a1Upgrader = WeaponUpgrader<GeneralWeaponUpgrader, Weapon_M4A1>(root, WEAPON_TYPE.M4A1, 50);

        barrierUpgrader = SceneKit.Add<BarrierUpgrader>("BarrierUpgrader", root);
        barrierUpgrader.type = BONUS_ATTRIBUTE_TYPE.BARRIER;
        barrierUpgrader.baseCost = new OpCoin(200, 0);
        barrierUpgrader.barrierLevelInfors = new BarrierLevelInfor[3];
        // Three barrier levels with level values 0, 2 and 4 (i * 2), each with its own prefab
        // named Barrier_0 to Barrier_2.
        for (int i = 0; i < 3; i++)
        {
            barrierUpgrader.barrierLevelInfors[i] = new BarrierLevelInfor { level = i * 2, barrierPrefab = EngineHost.NewPrefab("Barrier_" + i) };
        }

        ITEM_TYPE[] grenades = { ITEM_TYPE.NORMAL_GRENADE, ITEM_TYPE.ICE_GRENADE, ITEM_TYPE.FIRE_GRENADE };
        grenadeUpgraders = new BaseItemUpgrader<BaseItemInfor>[grenades.Length];
        for (int i = 0; i < grenades.Length; i++)
        {
            // The object name joins the enum name and Upgrader, e.g. NORMAL_GRENADEUpgrader; all
            // three get the same base cost.
            grenadeUpgraders[i] = SceneKit.Add<BaseItemUpgrader<BaseItemInfor>>(grenades[i] + "Upgrader", root);
            grenadeUpgraders[i].type = grenades[i];
            grenadeUpgraders[i].title = grenades[i].ToString();
            grenadeUpgraders[i].baseCost = new OpCoin(0, 5);
        }
    }

    /// <summary>
    /// Generic builder shared by the four weapons. U is the upgrader component to add, and W is the
    /// weapon component put on a fresh prefab named after the weapon type. The unlock cost is ten
    /// times the base gold.
    /// </summary>
    static U WeaponUpgrader<U, W>(Transform root, WEAPON_TYPE type, int gold) where U : BaseWeaponUpgrader<BaseWeaponInfor> where W : BaseWeapon
    {
        U upgrader = SceneKit.Add<U>(type + "Upgrader", root);
        upgrader.type = type;
        upgrader.title = type.ToString();
        upgrader.baseCost = new OpCoin(gold, 0);
        upgrader.costToUnlock = new OpCoin(gold * 10, 0);
        upgrader.weaponPrefab = EngineHost.NewPrefab(type.ToString());
        upgrader.weaponPrefab.AddComponent<W>();
        return upgrader;
    }

    /// <summary>
    /// The iconIndex values 0 to 3 used by the quests line up with the four sprites in icons, in
    /// the order IconKill, IconCombo, IconMoney, IconUpgrade.
    /// </summary>
    static void BuildQuests()
    {
        questManager = SceneKit.Add<GameQuestManager>("GameQuestManager");
        questManager.icons = new[] { SceneKit.Sprite("IconKill"), SceneKit.Sprite("IconCombo"), SceneKit.Sprite("IconMoney"), SceneKit.Sprite("IconUpgrade") };
        questManager.questItems = new List<BaseQuestInfoItem>
        {
            new QuestKillZombieType { title = "Kill {0} {1}", iconIndex = 0, enemyType = EnemyType.Zombie_Normal, questTargetDatas = Targets(10, 50) },
            new QuestKillZombiesWithWeapon { title = "Kill {0} zombies with {1}", iconIndex = 0, damageableWeapon = DamageableWeapon.AK47, questTargetDatas = Targets(20, 100) },
            new QuestReachCombos { title = "Make {0} combos", iconIndex = 1, questTargetDatas = Targets(5, 20) },
            new QuestSpendMoney { title = "Spend {0} {1}", iconIndex = 2, moneyType = MoneyType.Gold, questTargetDatas = Targets(1000, 5000) },
            new QuestTryToDead { title = "Fall {0} times", iconIndex = 0, questTargetDatas = Targets(3) },
            new QuestUpgradeWeapon { title = "Upgrade the AK47 to level {0}", iconIndex = 3, weaponType = WEAPON_TYPE.AK47, questTargetDatas = Targets(2, 4) },
            new QuestUpgradeItem { title = "Upgrade the grenade to level {0}", iconIndex = 3, itemType = ITEM_TYPE.NORMAL_GRENADE, questTargetDatas = Targets(1) },
        };

        // The notice lives on the manager's own canvas, so it goes along to the other scenes.
        Canvas noticeCanvas = SceneKit.Obj("QuestNoticeCanvas", questManager.transform).AddComponent<Canvas>();
        noticeCanvas.sortingOrder = 50;
        // A 600 by 100 panel at the top middle of the 1920 by 1080 frame. The icon sits left of
        // centre at x 710 and the text right of it at x 1000, both on the panel's line at y 1000.
        RectTransform panel = SceneKit.UI("NotificationPanel", noticeCanvas.transform, new Vector2(960, 1000), new Vector2(600, 100));
        questManager.notificationPanel = panel.gameObject;
        questManager.notificationIcon = SceneKit.UI<Image>("Icon", panel, new Vector2(710, 1000), new Vector2(80, 80));
        questManager.notificationText = SceneKit.UI<TextMeshProUGUI>("Text", panel, new Vector2(1000, 1000), new Vector2(480, 80));
        panel.gameObject.SetActive(false);

        // ButtonMissions opens the list on its own canvas, over the screens and under the notice:
        // its rows 100 high, 10 apart, from the top of the content.
        Canvas listCanvas = SceneKit.Obj("QuestListCanvas").AddComponent<Canvas>();
        listCanvas.sortingOrder = 20;
        // The grid and its content are both 1000 by 800 at the centre, so seven 100-high rows with
        // 10 between take 7 × 100 + 6 × 10 = 760 of the 800.
        questManager.questGrid = SceneKit.UI<Grid>("QuestList", listCanvas.transform, Center, new Vector2(1000, 800));
        RectTransform content = SceneKit.UI("Content", questManager.questGrid.transform, Center, new Vector2(1000, 800));
        GridLayoutGroup layout = content.gameObject.AddComponent<GridLayoutGroup>();
        layout.cellSize = new Vector2(1000, 100);
        layout.spacing = new Vector2(0, 10);
        // The grid's content is a private field, so it is filled by reflection through Set.
        Set(questManager.questGrid, "_content", content);
        // The row prefab is built once; MenuWatch counts rows by the ListQuestItem components it
        // finds under questGrid.
        questManager.questRowPrefab = BuildQuestRow();
    }

    /// <summary>Rising targets; each pays 100 gold per step and every second one 5 rubies too.</summary>
    static List<QuestTargetData> Targets(params int[] values)
    {
        List<QuestTargetData> targets = new List<QuestTargetData>();
        for (int i = 0; i < values.Length; i++)
        {
            // The gold reward grows with the step. Targets(10, 50) gives target 10 paying 100
            // gold, then target 50 paying 200 gold plus 5 rubies. Targets(3) gives a single target
            // of 3 paying 100 gold.
            List<QuestReward> rewards = new List<QuestReward> { new QuestReward { rewardType = QuestRewardType.Gold, amount = 100 * (i + 1) } };
            if (i % 2 == 1) rewards.Add(new QuestReward { rewardType = QuestRewardType.Ruby, amount = 5 });
            // Values are used as given and in order: the rising order comes from the callers, and
            // nothing here sorts or checks them. A call with no values returns an empty list.
            targets.Add(new QuestTargetData { target = values[i], rewards = rewards.ToArray() });
        }
        return targets;
    }

    /// <summary>
    /// Assembles the quest row prefab in the same 1920 by 1080 frame, centred at Center. From left
    /// to right it holds a number, icon, title over a progress bar, a reward panel and a claim
    /// button.
    /// </summary>
    static ListQuestItem BuildQuestRow()
    {
        GameObject prefab = EngineHost.NewPrefab("ListQuestItem");
        RectTransform row = prefab.AddComponent<RectTransform>();
        row.sizeDelta = new Vector2(1000, 100);
        row.position = Center;
        ListQuestItem item = prefab.AddComponent<ListQuestItem>();
        item.textNumber = SceneKit.UI<TextMeshProUGUI>("Number", row, new Vector2(490, 540), new Vector2(40, 40));
        item.icon = SceneKit.UI<Image>("Icon", row, new Vector2(560, 540), new Vector2(80, 80));
        Set(item, "_title", SceneKit.UI<TextMeshProUGUI>("Title", row, new Vector2(850, 570), new Vector2(480, 40)));
        RectTransform bar = SceneKit.UI("ProgressBar", row, new Vector2(850, 520), new Vector2(312, 24));
        // The 300-wide fill sits inside the 312-wide bar, leaving 6 on each side; the Completed
        // text covers the whole bar.
        Set(item, "_progress", SceneKit.UI<Image>("Progress", bar, new Vector2(850, 520), new Vector2(300, 24)));
        Set(item, "_completed", SceneKit.UI<TextMeshProUGUI>("Completed", bar, new Vector2(850, 520), new Vector2(312, 24)));
        item.rewardPanel = SceneKit.UI("Rewards", row, new Vector2(1200, 540), new Vector2(160, 100)).gameObject;
        // Gold and ruby entries stack inside the reward panel, gold 25 above its middle and ruby
        // 25 below.
        item.goldReward = SceneKit.UI("Gold", item.rewardPanel.transform, new Vector2(1200, 565), new Vector2(160, 40)).gameObject;
        SceneKit.UI<TextMeshProUGUI>("Text", item.goldReward.transform, new Vector2(1200, 565), new Vector2(160, 40));
        item.rubyReward = SceneKit.UI("Ruby", item.rewardPanel.transform, new Vector2(1200, 515), new Vector2(160, 40)).gameObject;
        SceneKit.UI<TextMeshProUGUI>("Text", item.rubyReward.transform, new Vector2(1200, 515), new Vector2(160, 40));
        Button claim = SceneKit.UI<Button>("Claim", row, new Vector2(1380, 540), new Vector2(140, 70));
        // Without a Graphic a Button gives UI raycasts nothing to hit, so an Image is added to the
        // claim object.
        claim.gameObject.AddComponent<Image>();
        SceneKit.UI<TextMeshProUGUI>("Text", claim.transform, new Vector2(1380, 540), new Vector2(140, 70)).text = "CLAIM";
        Set(item, "_claim", claim);
        return item;
    }

    /// <summary>Sets a private serialized field, as the scene file would.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField with Instance and NonPublic finds only fields declared on the object's own
        // runtime type, not private ones of its base classes. An unknown name returns null, and
        // the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Registers log lines for meta events. The sceneLoaded handler is added once per call and
    /// creates a new MenuWatch on each MainMenu load.
    /// </summary>
    static partial void TraceMeta()
    {
        Watch<OnMusicVolumeChange>(e => "music volume " + e.currentVolume);
        Watch<OnSoundVolumeChange>(e => "sound volume " + e.currentVolume);
        // The format +0;-0;0 signs both directions: a change of 100 prints +100, -50 prints -50,
        // and 0 prints 0.
        Watch<OnGoldChange>(e => "gold " + e.changeAmounts.ToString("+0;-0;0") + " = " + e.currentTotalGolds);
        Watch<OnRubyChange>(e => "rubies " + e.changeAmounts.ToString("+0;-0;0") + " = " + e.currentTotalRubys);
        Watch<OnUpgradeSuccess>(e => e.baseInfor.title + " " + e.baseInfor.GetType().Name + " level " + e.currentLevel);
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "MainMenu") new GameObject("MenuWatch").AddComponent<MenuWatch>();
        };
    }

    /// <summary>Prints when the boot's protect screen or the button tutorial shows or hides, or the quest list fills.</summary>
    class MenuWatch : MonoBehaviour
    {
        /// <summary>
        /// Last printed state; it is null at start, so the first LateUpdate always prints.
        /// </summary>
        string shown;

        /// <summary>
        /// Runs every frame after the updates, builds a one-line state and prints only when it
        /// differs from the last one, so each show, hide or row-count change gives exactly one
        /// line.
        /// </summary>
        void LateUpdate()
        {
            string now = "protect screen " + (FindObjectOfType<MenuSceneManager>().protectScreen.activeSelf ? "shown" : "hidden")
                + ", button tut " + (MainMenuScene.buttonTut.gameObject.activeSelf ? "shown" : "hidden")
                + ", quest list " + MainMenuScene.questManager.questGrid.GetComponentsInChildren<ListQuestItem>().Length + " rows";
            if (now == shown) return;
            shown = now;
            // Time is printed with two decimals in the invariant culture, e.g. t=3.50, so the
            // decimal separator does not follow the machine's locale.
            System.Console.WriteLine("[menu] t=" + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + now);
        }
    }
}
