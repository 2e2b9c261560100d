/*
 * Builds the whack-a-zombie scene in code. It creates a camera and an event system, the round's
 * managers with a zombie-time mission of required time 30, floating-text and sound setup, three
 * gift prefabs for the reward manager, and six holes that all draw from the same three enemy
 * prefabs. BuildUI then lays out the clock and score HUD plus an intro, a results dialog and a
 * reward panel with three gift boxes, and these three panels start hidden. The Scenes half prints
 * gold-zombie hits and the end of the round with the running score, and on each KnockerGame load
 * it adds a HoleWatch that lists risen enemies once per clock second.
 */
using DG.Tweening;
using KnockerGame;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The whack-a-zombie mini-game scene: six holes zombies (plain, gold, hostage) rise from, the
/// managers of the round, the HUD, the intro, the results dialog and the gift boxes. The scene's
/// GameManager holds the REWARD mode, so the round ends with the gift boxes.
/// </summary>
public static partial class KnockerGameScene
{
    public static void Build()
    {
        // The camera sits at z -10, in front of the sprites at z 0, and is tagged MainCamera.
        Add<Camera>("Main Camera", null, new Vector3(0, 0, -10)).gameObject.tag = "MainCamera";
        Add<EventSystem>("EventSystem");

        GameManager game = Add<GameManager>("GameManager");
        game.GameMode = GAME_MODE.REWARD;
        // This is the same Enemy layer that EnemyPrefab puts every enemy on.
        game.enemyLayerMask = LayerMask.GetMask("Enemy");
        game.bangEffectPrefab = BangPrefab();
        MissionManager missions = Add<MissionManager>("MissionManager");
        // The mission is made a child of the MissionManager and becomes the game's main mission.
        ZombieTimeMission mission = Add<ZombieTimeMission>("ZombieTimeMission", missions.transform);
        mission.id = "zombie_time";
        mission.description = "Hit as many zombies as you can";
        mission.requiredTime = 30;
        game.mainMission = mission;
        Add<ScoreManager>("ScoreManager");

        HUDManager hud = Add<HUDManager>("HUDManager");
        // The gold and lives popups use the same HudPrefab layout. Each shows for 0.8 and fades
        // over 0.4 with an OutQuad ease.
        hud.hudGoldPrefab = HudPrefab("HudGoldText");
        hud.hudLivesPrefab = HudPrefab("HudLivesText");
        hud.hudDuration = 0.8f;
        hud.easeType = Ease.OutQuad;
        hud.fadeDuration = 0.4f;
        hud.fonSize = 5f;

        // The namespace is written out to pick KnockerGame's SoundManager. The AudioSource is
        // added on the same object.
        KnockerGame.SoundManager sound = Add<KnockerGame.SoundManager>("SoundManager");
        sound.gameObject.AddComponent<AudioSource>();
        sound.zombieHitClips = new[] { Clip("zombie_hit_1"), Clip("zombie_hit_2") };
        sound.hostageHitClips = new[] { Clip("hostage_hit") };

        // The analytics tracker keeps itself across loads and reports the next scene (MainMenu) as a screen.
        Add<OneTracker>("OneTracker");
        // The reward manager gets three gift prefabs, gold, ruby and weapon, the same count as the
        // three gift boxes in BuildUI.
        Add<RewardManager>("RewardManager").giftPrefabs = new[] { GoldGiftPrefab(), RubyGiftPrefab(), WeaponGiftPrefab() };

        // The per-prefab values for bonusEnemy, bonusGold and the hit-animation flag are: Zombie
        // 1, 0, off; GoldZombie 1, 10, on; Hostage -1, 0, on.
        GameObject[] enemies =
        {
            EnemyPrefab("Zombie", 1, 0, false),
            EnemyPrefab("GoldZombie", 1, 10, true),
            EnemyPrefab("Hostage", -1, 0, true),
        };
        for (int i = 0; i < 6; i++)
        {
            // The holes form two rows of three. i % 3 picks x -5, 0 or 5, and i < 3 picks y 1,
            // otherwise -3.5. For example, i = 4 lands at (0, -3.5).
            HoleScript hole = Add<HoleScript>("Hole" + i, null, new Vector3(-5f + 5f * (i % 3), i < 3 ? 1f : -3.5f, 0));
            hole.enemyPrefabs = enemies;
            // The open area above the hole, at z 0 where taps are tested.
            BoxCollider2D mask = Add<BoxCollider2D>("Mask", hole.transform, hole.transform.position + new Vector3(0, 1f, 0));
            // The box is 1.6 by 2, centered 1 above the hole.
            mask.size = new Vector2(1.6f, 2f);
            hole.colliderMask = mask;
        }

        BuildUI();
    }

    static void BuildUI()
    {
        // The canvas is 1920 by 1080 centered at 960, 540, the same grid that every UI position in
        // this file uses.
        Transform canvas = UI<Canvas>("Canvas", null, new Vector2(960, 540), new Vector2(1920, 1080)).transform;
        UIController ui = Add<UIController>("UIController");

        ui.enemyUIAnimator = UI<Animator>("EnemyScore", canvas, new Vector2(200, 1010), new Vector2(300, 80));
        ui.enemyScoreText = UI<TextMeshProUGUI>("Text", ui.enemyUIAnimator.transform, new Vector2(200, 1010), new Vector2(300, 80));
        ui.goldUIAnimator = UI<Animator>("GoldScore", canvas, new Vector2(560, 1010), new Vector2(300, 80));
        ui.goldScoreText = UI<TextMeshProUGUI>("Text", ui.goldUIAnimator.transform, new Vector2(560, 1010), new Vector2(300, 80));
        ui.clockProgress = UI<Image>("Clock", canvas, new Vector2(960, 1010), new Vector2(120, 120));
        ui.clockText = UI<TextMeshProUGUI>("ClockText", ui.clockProgress.transform, new Vector2(960, 1010), new Vector2(120, 120));
        // The pause button sits in the top-right corner, in line with the score and clock row at y
        // 1010.
        ui.btnPause = Btn("BtnPause", canvas, new Vector2(1840, 1010));

        // Intro: one sub-panel per mode, each with its go button.
        IntroPanel intro = UI<IntroPanel>("IntroPanel", canvas, new Vector2(960, 540), new Vector2(1920, 1080));
        // Each mode has its own sub-panel with a go button at y 300. Both sub-panels and the intro
        // itself start hidden.
        intro.gameObject.AddComponent<Image>();
        intro.getGoldIntroPanel = UI("GetGoldIntro", intro.transform, new Vector2(960, 540), new Vector2(1000, 700)).gameObject;
        intro.btnGoGetGold = Btn("BtnGoGetGold", intro.getGoldIntroPanel.transform, new Vector2(960, 300));
        intro.getRewardsIntroPanel = UI("GetRewardsIntro", intro.transform, new Vector2(960, 540), new Vector2(1000, 700)).gameObject;
        intro.btnGoGetRewards = Btn("BtnGoGetRewards", intro.getRewardsIntroPanel.transform, new Vector2(960, 300));
        intro.getGoldIntroPanel.SetActive(false);
        intro.getRewardsIntroPanel.SetActive(false);
        intro.gameObject.SetActive(false);
        ui.IntroPanel = intro;

        WinLoseDialog dialog = UI<WinLoseDialog>("WinLoseDialog", canvas, new Vector2(960, 540), new Vector2(1920, 1080));
        dialog.gameObject.AddComponent<Image>();
        // The results dialog shows the zombie count and coins above its Done button, and it starts
        // hidden.
        dialog.zombieCountText = UI<TextMeshProUGUI>("ZombieCount", dialog.transform, new Vector2(960, 640), new Vector2(400, 100));
        dialog.coinText = UI<TextMeshProUGUI>("Coins", dialog.transform, new Vector2(960, 520), new Vector2(400, 100));
        dialog.btnDone = Btn("BtnDone", dialog.transform, new Vector2(960, 300));
        dialog.gameObject.SetActive(false);
        ui.WinLoseDialog = dialog;

        RewardPanel rewards = UI<RewardPanel>("RewardPanel", canvas, new Vector2(960, 540), new Vector2(1920, 1080));
        rewards.gameObject.AddComponent<Image>();
        // The vibration delay pair is 0.2 and 1, and the panel disappears after 3.
        rewards.intervalDelayVibrating = new Vector2(0.2f, 1f);
        rewards.intervalDelayPanelDisappear = 3f;
        rewards.boxes = new GiftBox[3];
        for (int i = 0; i < 3; i++)
        {
            // The boxes sit at x 560, 960 and 1360, 400 apart and centered on the screen middle.
            // Each box is its own Button, with an Animator and an Image on the same object.
            GiftBox box = UI<GiftBox>("GiftBox" + i, rewards.transform, new Vector2(560 + 400 * i, 540), new Vector2(300, 300));
            box.gameObject.AddComponent<Animator>();
            box.gameObject.AddComponent<Image>();
            box.btnGift = box.gameObject.AddComponent<Button>();
            rewards.boxes[i] = box;
        }
        rewards.gameObject.SetActive(false);
        ui.RewardPanel = rewards;
    }

    static Button Btn(string name, Transform parent, Vector2 at)
    {
        // Every button here is 300 by 110 and gets an Image so that it has a graphic.
        Button button = UI<Button>(name, parent, at, new Vector2(300, 110));
        button.gameObject.AddComponent<Image>();
        return button;
    }

    /// <summary>
    /// Makes one enemy prefab on the Enemy layer, with a 1.2 by 1.6 collider raised 0.5. Its
    /// animator lists the idle clip (length 1), the hit clip (length 0.5) and a shared "enemy_exp"
    /// clip. For example, "GoldZombie" gives the clips "GoldZombie_idle" and "GoldZombie_hit".
    /// </summary>
    static GameObject EnemyPrefab(string name, int enemies, int gold, bool useHitAnim)
    {
        GameObject prefab = EngineHost.NewPrefab(name);
        prefab.layer = LayerMask.NameToLayer("Enemy");
        prefab.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        BoxCollider2D body = prefab.AddComponent<BoxCollider2D>();
        body.size = new Vector2(1.2f, 1.6f);
        body.offset = new Vector2(0, 0.5f);
        Enemy enemy = prefab.AddComponent<Enemy>();
        enemy.trans = prefab.transform;
        enemy.bonusEnemy = enemies;
        enemy.bonusGold = gold;
        enemy.useHitAnim = useHitAnim;
        enemy.normalAnim = new AnimationClip { name = name + "_idle", length = 1f };
        enemy.hitAnim = new AnimationClip { name = name + "_hit", length = 0.5f };
        prefab.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = new[] { enemy.normalAnim, enemy.hitAnim, new AnimationClip { name = "enemy_exp", length = 0.5f } },
        };
        return prefab;
    }

    static GameObject BangPrefab()
    {
        // The bang sprite is a child that BangTextEffect drives with an end scale of 1.
        // AutoRespawnByPool is given a lifeTime of 1.
        GameObject prefab = EngineHost.NewPrefab("BangEffect");
        GameObject text = Obj("BangText", prefab.transform);
        text.AddComponent<SpriteRenderer>().sprite = Sprite("bang");
        BangTextEffect bang = prefab.AddComponent<BangTextEffect>();
        bang.text = text;
        bang.endScale = 1f;
        prefab.AddComponent<AutoRespawnByPool>().lifeTime = 1f;
        return prefab;
    }

    /// <summary>A floating text with two paths (up-left, up-right) of waypoints under it.</summary>
    static GameObject HudPrefab(string name)
    {
        // The waypoint for path p at step w sits at x = ±0.5·w, y = 1 + w. So path 0 runs from (0,
        // 1) to (-0.5, 2), and path 1 runs from (0, 1) to (0.5, 2).
        GameObject prefab = EngineHost.NewPrefab(name);
        PathEx[] paths = new PathEx[2];
        for (int p = 0; p < 2; p++)
        {
            GameObject path = Obj("Path" + p, prefab.transform);
            Transform[] waypoints = new Transform[2];
            for (int w = 0; w < 2; w++)
            {
                waypoints[w] = Obj("Wp" + w, path.transform).transform;
                waypoints[w].localPosition = new Vector3((p == 0 ? -0.5f : 0.5f) * w, 1f + w, 0);
            }
            paths[p] = path.AddComponent<PathEx>();
            paths[p].waypoints = waypoints;
        }
        prefab.AddComponent<TextMeshPro>();
        prefab.AddComponent<HUDText>().pathExs = paths;
        return prefab;
    }

    static GameObject GiftPrefab<T>(string name, int rewardId, out T reward) where T : Reward
    {
        // Sets up every gift the same way: a 200 by 200 RectTransform and an Image with the gift's
        // sprite. The Reward component is returned through out so each caller can set its own
        // type's fields.
        GameObject prefab = EngineHost.NewPrefab(name);
        prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        prefab.AddComponent<Image>().sprite = Sprite(name);
        reward = prefab.AddComponent<T>();
        reward.rewardId = rewardId;
        return prefab;
    }

    static GameObject GoldGiftPrefab()
    {
        GameObject prefab = GiftPrefab("GoldGift", REWARD_ID.GOLD, out MoneyReward gold);
        // The gold gift is worth 500. The ruby gift below is worth 5.
        gold.Golds = 500;
        return prefab;
    }

    static GameObject RubyGiftPrefab()
    {
        GameObject prefab = GiftPrefab("RubyGift", REWARD_ID.RUBY, out RubyReward ruby);
        ruby.Rubys = 5;
        return prefab;
    }

    static GameObject WeaponGiftPrefab()
    {
        // The weapon gift uses REWARD_ID.NONE and carries seven weapon sprites.
        GameObject prefab = GiftPrefab("WeaponGift", REWARD_ID.NONE, out WeaponReward weapon);
        weapon.ak47 = Sprite("ak47");
        weapon.minigun = Sprite("minigun");
        weapon.shotgun = Sprite("shotgun");
        weapon.bladegun = Sprite("bladegun");
        weapon.flamegun = Sprite("flamegun");
        weapon.chainsaw = Sprite("chainsaw");
        weapon.rocket = Sprite("rocket");
        return prefab;
    }
}

public static partial class Scenes
{
    /// <summary>The mini-game's gold-zombie hits and the end of its round, with the score so far.</summary>
    static partial void TraceKnocker()
    {
        // Both lines end with KnockerScore, so each one shows the zombie and gold totals at that
        // moment.
        Watch<OnMiniGameRatFightZombieDead>(e => "gold zombie hit, " + KnockerScore());
        Watch<OnMiniGameRatFightEnd>(e => "round over, " + KnockerScore());
        // This runs on every scene load, so each load of KnockerGame creates a new HoleWatch
        // object.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "KnockerGame") new GameObject("HoleWatch").AddComponent<HoleWatch>();
        };
    }

    /// <summary>Prints, once a second, the clock and the zombies risen out of their holes.</summary>
    class HoleWatch : MonoBehaviour
    {
        /// <summary>
        /// lastSecond starts at -1, so the first frame, at second 0, prints.
        /// </summary>
        int lastSecond = -1;

        void LateUpdate()
        {
            // The cast truncates the clock to whole seconds, so 2.2 and 2.7 both give 2 and only
            // one line is printed per second.
            int second = (int)GameManager.Instance.PlayingTime;
            if (second == lastSecond) return;
            lastSecond = second;
            string risen = "";
            foreach (Enemy enemy in FindObjectsOfType<Enemy>())
                if (enemy.transform.localPosition.y > enemy.downY) risen += " " + enemy.hole.name + ":" + enemy.name;
            System.Console.WriteLine("[holes] clock " + second + " s, risen:" + (risen == "" ? " none" : risen));
        }
    }

    static string KnockerScore()
    {
        // Reads the enemy and gold counts from the ScoreManager's Point and joins them into one
        // phrase.
        Point p = ScoreManager.Instance.Point;
        return "zombies " + p.enemyNumber + ", gold " + p.goldNumber;
    }
}
