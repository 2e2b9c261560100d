/*
 * Builds the GamePlay scene's dropping items, drop logics, score and combo HUD, in-game notices
 * and boss pieces, and keeps each built object in a public static field for the other parts and
 * for Wire. BuildDropsAndScore makes the item prefabs first, then the manager that lists them,
 * then the drop logic components on that same object. It ends by calling BuildBossParts. It reads
 * canvas, and BuildBossParts reads zombiePrefabs[0], so the level part must have run first. Wire
 * fills the intro list from bossPrefab made here and zombiePrefabs made there. The Scenes half
 * registers watchers that print drops, combo changes and boss health.
 */
using System.Collections.Generic;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GamePlay part "drops", built third: the dropping items and their logics, score and combo, the
/// in-game notices and the bosses' parts (phase tables, missiles, ink, health bar, intro card).
/// Wire runs last and joins the parts.
/// </summary>
public static partial class GamePlayScene
{
    /// <summary>
    /// Null until BuildDropsAndScore runs; assigned once, then read by other parts of the scene
    /// through this static field.
    /// </summary>
    public static DroppingItemManager droppingItemManager;
    public static DropItemLogicCurrency dropLogicCurrency;
    public static DropItemLogicHealth dropLogicHealth;
    public static DropItemLogicAmmo dropLogicAmmo;
    public static DropItemLogicExactWave dropLogicExactWave;
    /// <summary>
    /// Prefabs come from EngineHost.NewPrefab, not from the scene; coinFlyPrefab is not among the
    /// manager's item prefabs and is reached only through the gold item.
    /// </summary>
    public static GameObject ammoItemPrefab, healthItemPrefab, goldItemPrefab, rubyItemPrefab, coinFlyPrefab;
    public static ScoreController scoreController;
    public static ComboController comboController;
    public static ScoreComboEffect scoreComboEffect;
    public static NumberCounterEffect numberCounter;
    public static GameObject rewardScoreFloatPrefab;
    public static WarningMenu warningMenu;
    public static NotificationCallBackupMenu callBackupMenu;
    public static NotificationPaymentAutoHide paymentNotice;
    /// <summary>
    /// The same four sprite instances are also given to warningMenu, so these statics and the
    /// menu's fields refer to one set.
    /// </summary>
    public static Sprite lineGreen, arrowGreen, lineRed, arrowRed;
    /// <summary>
    /// In each table the phases rise to a phaseHealthPercentage of 1, and each phase's last skill
    /// has chance 1, so both ascending lists end at the top of the 0 to 1 range.
    /// </summary>
    public static BossPhaseTable ironManPhase, krakenPhase;
    public static GameObject missileBigPrefab, missileSmallPrefab, missileTrailPrefab, inkPrefab, bossPrefab;
    public static BossKrakenInkSpawner inkSpawner;
    public static UIBossHealthBar bossHealthBar;
    public static EnemyIntroManager enemyIntroManager;

    /// <summary>
    /// Every call in this file passes chance 1f; only type and amounts vary between entries.
    /// </summary>
    static ItemDropInformation Drop(DROPPING_ITEM type, float chance, int amounts)
    {
        return new ItemDropInformation { _type = type, _chance = chance, _amounts = amounts };
    }

    /// <summary>
    /// The sprite goes on a child named Sprite, looked up by the prefab's own name; the root is
    /// returned bare so callers add the item components to it.
    /// </summary>
    static GameObject ItemPrefab(string name)
    {
        GameObject prefab = EngineHost.NewPrefab(name);
        SceneKit.Obj("Sprite", prefab.transform).AddComponent<SpriteRenderer>().sprite = SceneKit.Sprite(name);
        return prefab;
    }

    /// <summary>
    /// Every label here is 400 by 60 and centered on point; callers change only name, parent and
    /// position.
    /// </summary>
    static TextMeshProUGUI Label(string name, Transform parent, Vector2 point)
    {
        return SceneKit.UI<TextMeshProUGUI>(name, parent, point, new Vector2(400, 60));
    }

    /// <summary>
    /// The fresh data asset knows exactly two animation names, mapped to 0.3 and 0.5; the missile
    /// components later name the same strings as animationStart and animationLoop, so the two calls
    /// must agree.
    /// </summary>
    static SkeletonAnimation Skeleton(GameObject go, string start, string loop)
    {
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = new SkeletonDataAsset();
        skeleton.skeletonDataAsset.animations[start] = 0.3f;
        skeleton.skeletonDataAsset.animations[loop] = 0.5f;
        return skeleton;
    }

    /// <summary>
    /// canvas is set by the level part; every UI element below hangs under it, so a null canvas
    /// here would put them at the root.
    /// </summary>
    static partial void BuildDropsAndScore()
    {
        Transform ui = canvas.transform;

        // Dropping items: the manager's prefabs, one per kind.
        ammoItemPrefab = ItemPrefab("AmmoItem");
        ammoItemPrefab.AddComponent<Animator>();
        // The ammo prefab keeps its Animator and its sprite child; only the two bonus fields are
        // tuned.
        AmmoDroppingItem ammo = ammoItemPrefab.AddComponent<AmmoDroppingItem>();
        ammo.bonusClipPercent = 0.5f;
        ammo.bonusAmmoInClipPercent = 0.3f;
        healthItemPrefab = ItemPrefab("HealthItem");
        healthItemPrefab.AddComponent<Animator>();
        healthItemPrefab.AddComponent<HealthDroppingItem>().bonusHeathPercent = 0.5f;
        coinFlyPrefab = ItemPrefab("CoinFly");
        coinFlyPrefab.AddComponent<CoinItemFly>();
        // Unlike the other items this one gets no sprite child; it carries the coin prefab and a
        // count of 3 instead.
        goldItemPrefab = EngineHost.NewPrefab("GoldItem");
        GoldDroppingItem gold = goldItemPrefab.AddComponent<GoldDroppingItem>();
        gold.coinItemPrefab = coinFlyPrefab;
        gold.coinItemNumbers = 3;
        rubyItemPrefab = ItemPrefab("RubyItem");
        // The ruby item also carries a Coin component with a fading interval of 0.5.
        rubyItemPrefab.AddComponent<Coin>().intervalFading = 0.5f;
        rubyItemPrefab.AddComponent<RubyDroppingItem>();

        // One object holds the manager, the generator and all four drop logics, so a component
        // search on it finds every piece together.
        GameObject drops = SceneKit.Obj("DroppingItemManager");
        droppingItemManager = drops.AddComponent<DroppingItemManager>();
        droppingItemManager.lifeTime = 3f;
        droppingItemManager.intervalItemDelayUsing = 0.5f;
        // Four item prefabs in the order ammo, health, gold, ruby.
        droppingItemManager.itemPrefabs = new[] { ammoItemPrefab, healthItemPrefab, goldItemPrefab, rubyItemPrefab };
        drops.AddComponent<DroppingItemGenerator>();

        // The level's drop logics (GameLevelController finds and Inits them).
        dropLogicCurrency = drops.AddComponent<DropItemLogicCurrency>();
        // Amounts: 30 gold and 2 rubies here, one item per entry in the health and ammo lists,
        // each of which holds two identical entries.
        dropLogicCurrency._informations = new List<ItemDropInformation> { Drop(DROPPING_ITEM.GOLD, 1f, 30), Drop(DROPPING_ITEM.RUBY, 1f, 2) };
        dropLogicHealth = drops.AddComponent<DropItemLogicHealth>();
        dropLogicHealth._informations = new List<ItemDropInformation> { Drop(DROPPING_ITEM.HEALTH, 1f, 1), Drop(DROPPING_ITEM.HEALTH, 1f, 1) };
        dropLogicAmmo = drops.AddComponent<DropItemLogicAmmo>();
        dropLogicAmmo._informations = new List<ItemDropInformation> { Drop(DROPPING_ITEM.AMMO, 1f, 1), Drop(DROPPING_ITEM.AMMO, 1f, 1) };
        dropLogicExactWave = drops.AddComponent<DropItemLogicExactWave>();
        // A single entry rather than a list, tied to one position in the level given by wave 1,
        // sub-wave 2 and a spawned count of 1.
        dropLogicExactWave.information = Drop(DROPPING_ITEM.GOLD, 1f, 50);
        dropLogicExactWave.exactWaveInformation = new ExactWaveInformation { wave = 1, subWave = 2, afterHowManyZombieSpawned = 1 };

        // Score and combo. The combo counts a kill before the score reads it (listeners run in wake order: root objects in order).
        scoreComboEffect = SceneKit.UI<ScoreComboEffect>("ComboEffect", ui, new Vector2(960, 980), new Vector2(300, 80));
        scoreComboEffect.gameObject.AddComponent<Animator>();
        // The CanvasGroup is created on the effect's own object and handed over as comboGroup.
        scoreComboEffect.comboGroup = scoreComboEffect.gameObject.AddComponent<CanvasGroup>();
        scoreComboEffect.textCombo = Label("TextCombo", scoreComboEffect.transform, new Vector2(960, 980));
        // With raycastTarget off, the combo text is not hit by UI raycasts, so it never catches
        // taps meant for what lies under it.
        scoreComboEffect.textCombo.raycastTarget = false;
        // ComboController is made as a root object before ScoreController; the order of these two
        // Add calls is what gives the combo its earlier wake.
        comboController = SceneKit.Add<ComboController>("ComboController");
        comboController.scoreComboEffect = scoreComboEffect;
        comboController.comboInterval = 1.5f;
        scoreController = SceneKit.Add<ScoreController>("ScoreController");
        scoreController.textScore = Label("TextScore", ui, new Vector2(960, 1040));
        // A linear 0 to 1 curve makes the counting animation advance evenly.
        scoreController.scoreCounterCurve = AnimationCurve.Linear(0, 0, 1, 1);
        // The field keeps the NumberCounterEffect added to the label's object, not the label
        // itself.
        numberCounter = Label("NumberCounter", ui, new Vector2(960, 900)).gameObject.AddComponent<NumberCounterEffect>();
        numberCounter.counterCurve = AnimationCurve.Linear(0, 0, 1, 1);

        // The floating score prefab: a Text child, a Rigidbody and a legacy Animation whose
        // one-second clip bears the prefab's name; RewardScoreFloatUI is given the Text to fill.
        rewardScoreFloatPrefab = EngineHost.NewPrefab("RewardScoreFloat");
        Text floatText = SceneKit.UI<Text>("TextScore", rewardScoreFloatPrefab.transform, Vector2.zero, new Vector2(200, 50));
        rewardScoreFloatPrefab.AddComponent<Rigidbody>();
        rewardScoreFloatPrefab.AddComponent<Animation>().clip = new AnimationClip { name = "RewardScoreFloat", length = 1f };
        rewardScoreFloatPrefab.AddComponent<RewardScoreFloatUI>().TextScore = floatText;

        // In-game notices.
        warningMenu = SceneKit.UI<WarningMenu>("WarningMenu", ui, new Vector2(960, 700), new Vector2(1200, 160));
        // Kept alive when closed, so warningMenu stays a live object that can be shown again.
        warningMenu.DestroyWhenClosed = false;
        warningMenu.gameObject.AddComponent<CanvasGroup>();
        // The normal and dangerous texts share one position; the green and red line and arrow
        // sprites below are their two looks.
        warningMenu.txtMessageNormal = Label("TextNormal", warningMenu.transform, new Vector2(960, 700));
        warningMenu.txtMessageDangerous = Label("TextDangerous", warningMenu.transform, new Vector2(960, 700));
        warningMenu.imageLine = SceneKit.UI<Image>("Line", warningMenu.transform, new Vector2(960, 650), new Vector2(1200, 8));
        // Two arrows on either side of the 1200-wide message: x 400 and 1520 around the center at
        // 960.
        warningMenu.imageArrow = new[]
        {
            SceneKit.UI<Image>("ArrowLeft", warningMenu.transform, new Vector2(400, 700), new Vector2(60, 60)),
            SceneKit.UI<Image>("ArrowRight", warningMenu.transform, new Vector2(1520, 700), new Vector2(60, 60))
        };
        warningMenu.lineGreen = lineGreen = SceneKit.Sprite("lineGreen");
        warningMenu.arrowGreen = arrowGreen = SceneKit.Sprite("arrowGreen");
        warningMenu.lineRed = lineRed = SceneKit.Sprite("lineRed");
        warningMenu.arrowRed = arrowRed = SceneKit.Sprite("arrowRed");

        callBackupMenu = SceneKit.UI<NotificationCallBackupMenu>("NotificationCallBackup", ui, new Vector2(960, 800), new Vector2(600, 100));
        callBackupMenu.DestroyWhenClosed = false;
        // The backup notice has a fixed text set here, with no field pointing at it.
        Label("Text", callBackupMenu.transform, new Vector2(960, 800)).text = "Backup is coming";

        // The payment notice sits at the top left, with an Animator and a cost label.
        paymentNotice = SceneKit.UI<NotificationPaymentAutoHide>("NotificationPayment", ui, new Vector2(300, 1000), new Vector2(200, 60));
        paymentNotice.gameObject.AddComponent<Animator>();
        paymentNotice.textCost = Label("TextCost", paymentNotice.transform, new Vector2(300, 1000));

        // Boss parts are built last, after the notices, from the same canvas.
        BuildBossParts(ui);
    }

    /// <summary>
    /// Builds the two phase tables, the missile and trail prefabs, the ink spawner, the boss health
    /// bar, a boss prefab and the intro card. It reads zombiePrefabs[0], which the level part sets
    /// to the ZombieNormalA prefab.
    /// </summary>
    static void BuildBossParts(Transform ui)
    {
        // Phase tables, scanned by ascending health fraction; skills by ascending chance.
        ironManPhase = SceneKit.Add<BossPhaseTable>("BossIronManPhase");
        // IronMan: the 0.5 phase covers the lower half of health, the 1 phase the rest. Reading
        // the chances as ascending bounds, a roll of 0.5 in the low phase passes ThrowRocket's 0.4
        // and stops at TriggerMinion's 0.7.
        ironManPhase.phases = new BossPhaseInfo[]
        {
            new BossPhaseOf<BossIronManSkillInfo> { phaseHealthPercentage = 0.5f, skills = new[]
            {
                new BossIronManSkillInfo { type = BossIronManSkill.ThrowRocket, chance = 0.4f },
                new BossIronManSkillInfo { type = BossIronManSkill.TriggerMinion, chance = 0.7f },
                new BossIronManSkillInfo { type = BossIronManSkill.Teleport, chance = 1f }
            } },
            new BossPhaseOf<BossIronManSkillInfo> { phaseHealthPercentage = 1f, skills = new[]
            {
                new BossIronManSkillInfo { type = BossIronManSkill.Attack, chance = 0.6f },
                new BossIronManSkillInfo { type = BossIronManSkill.ThrowRocket, chance = 1f }
            } }
        };
        krakenPhase = SceneKit.Add<BossPhaseTable>("BossKrakenPhase");
        // Kraken: the 0.3 phase covers health up to 30 percent; above it the bounds 0.3, 0.6 and 1
        // split the range into widths 0.3, 0.3 and 0.4.
        krakenPhase.phases = new BossPhaseInfo[]
        {
            new BossPhaseOf<BossKrakenSkillInfo> { phaseHealthPercentage = 0.3f, skills = new[]
            {
                new BossKrakenSkillInfo { type = BossKrakenAttackType.BossWaterSpoutAttack, chance = 0.5f },
                new BossKrakenSkillInfo { type = BossKrakenAttackType.BossBubblingSphereAttack, chance = 1f }
            } },
            new BossPhaseOf<BossKrakenSkillInfo> { phaseHealthPercentage = 1f, skills = new[]
            {
                new BossKrakenSkillInfo { type = BossKrakenAttackType.BossLightningAttack, chance = 0.3f },
                new BossKrakenSkillInfo { type = BossKrakenAttackType.BossShootPathAttack, chance = 0.6f },
                new BossKrakenSkillInfo { type = BossKrakenAttackType.BossWaterDropAttack, chance = 1f }
            } }
        };

        // The IronMan missiles: Spine bodies; the small one leaves a trail that follows it.
        missileBigPrefab = EngineHost.NewPrefab("BossIronManMissileBig");
        // The start and loop names passed here are the ones assigned to the missile right after;
        // changing one side alone leaves the missile naming an animation its data asset does not
        // have.
        Skeleton(missileBigPrefab, "missile_big_start", "missile_big_loop");
        BossIronManMissileBig big = missileBigPrefab.AddComponent<BossIronManMissileBig>();
        big.animationStart = "missile_big_start";
        big.animationLoop = "missile_big_loop";
        // The big missile flies at 8, the small one at 6.
        big.speed = 8f;
        missileTrailPrefab = EngineHost.NewPrefab("MissileTrail");
        // The trail prefab carries an AttachComponent with a 1-second hide delay.
        missileTrailPrefab.AddComponent<AttachComponent>().delayHide = 1f;
        missileSmallPrefab = EngineHost.NewPrefab("BossIronManMissileSmall");
        // The trail anchor sits 0.3 below the small missile's origin; it is made before the
        // skeleton so it can be handed to trailPosition.
        Transform trailPosition = SceneKit.Obj("TrailPosition", missileSmallPrefab.transform, new Vector3(0, -0.3f, 0)).transform;
        Skeleton(missileSmallPrefab, "missile_small_start", "missile_small_loop");
        BossIronManMissileSmall small = missileSmallPrefab.AddComponent<BossIronManMissileSmall>();
        small.animationStart = "missile_small_start";
        small.animationLoop = "missile_small_loop";
        small.speed = 6f;
        small.trailEffect = missileTrailPrefab;
        small.trailPosition = trailPosition;

        // Kraken ink: a splash, then an ink sprite left over the screen.
        inkSpawner = SceneKit.UI<BossKrakenInkSpawner>("BossKrakenInkSpawner", ui, new Vector2(960, 540), new Vector2(1920, 1080));
        // Two anchor points, at the left and right of the screen, where ink can be placed.
        inkSpawner.spawnPositions = new[]
        {
            SceneKit.UI("InkPosition1", inkSpawner.transform, new Vector2(500, 600), new Vector2(10, 10)),
            SceneKit.UI("InkPosition2", inkSpawner.transform, new Vector2(1400, 500), new Vector2(10, 10))
        };
        inkPrefab = EngineHost.NewPrefab("Ink");
        // RectTransform and Image make the ink a UI element, matching the spawner, which lives
        // under the canvas.
        inkPrefab.AddComponent<RectTransform>();
        inkPrefab.AddComponent<Image>();
        inkSpawner.inkPrefab = inkPrefab;
        inkSpawner.inkSprites = new[] { SceneKit.Sprite("ink1"), SceneKit.Sprite("ink2") };
        // The splash is a 300 by 300 child at the screen center with its own Animator.
        inkSpawner.inkSplashAnimation = SceneKit.UI("InkSplash", inkSpawner.transform, new Vector2(960, 540), new Vector2(300, 300)).gameObject;
        inkSpawner.inkSplashAnimation.AddComponent<Animator>();

        bossHealthBar = SceneKit.UI<UIBossHealthBar>("BossHealthBar", ui, new Vector2(960, 1000), new Vector2(800, 40));
        bossHealthBar.gameObject.AddComponent<CanvasGroup>();
        // The fill covers the bar's whole 800 by 40 area; with raycastTarget off it never catches
        // taps.
        bossHealthBar.healthBarImage = SceneKit.UI<Image>("Fill", bossHealthBar.transform, new Vector2(960, 1000), new Vector2(800, 40));
        bossHealthBar.healthBarImage.raycastTarget = false;

        // The boss as the intro card and a boss would read it: a BaseBoss body (no controller).
        bossPrefab = EngineHost.NewPrefab("BossIronMan");
        bossPrefab.AddComponent<SpriteRenderer>().sprite = SceneKit.Sprite("boss");
        bossPrefab.AddComponent<Animator>();
        bossPrefab.AddComponent<WaypointsEnemyMover>();
        BaseBoss boss = bossPrefab.AddComponent<BaseBoss>();
        boss.enemyType = EnemyType.Zombie_IronMan;
        boss.damage = 8f;
        boss.maxHealth = 5000f;
        boss.speed = 0.5f;
        boss.score = 1000;
        // Reuses the ZombieDeathExp particle prefab that the level part gives every zombie.
        boss.deathExp = zombiePrefabs[0].GetComponent<BaseEnemy>().deathExp;

        // The enemy intro card and its close button.
        enemyIntroManager = SceneKit.UI<EnemyIntroManager>("EnemyIntroManager", ui, new Vector2(960, 540), new Vector2(1920, 1080));
        enemyIntroManager.panel = SceneKit.UI<Image>("Panel", enemyIntroManager.transform, new Vector2(960, 540), new Vector2(1000, 700)).gameObject;
        // The close button is an Image object with a Button added on top.
        enemyIntroManager.closeBtn = SceneKit.UI<Image>("CloseButton", enemyIntroManager.panel.transform, new Vector2(1420, 850), new Vector2(80, 80)).gameObject.AddComponent<Button>();
        EnemyIntroBehaviour card = SceneKit.UI<EnemyIntroBehaviour>("Card", enemyIntroManager.panel.transform, new Vector2(960, 540), new Vector2(900, 600));
        card.animator = card.gameObject.AddComponent<Animator>();
        card.txtName = Label("TextName", card.transform, new Vector2(960, 800));
        card.txtDescription = Label("TextDescription", card.transform, new Vector2(960, 400));
        // Five skulls, 100 apart from x 760 to 1160, centered on 960; a skull count of 5 fills the
        // row.
        card.skullRow = new GameObject[5];
        for (int i = 0; i < card.skullRow.Length; i++)
        {
            card.skullRow[i] = SceneKit.UI<Image>("Skull" + i, card.transform, new Vector2(760 + 100 * i, 700), new Vector2(60, 60)).gameObject;
        }
        card.damRate = SceneKit.UI("DamRate", card.transform, new Vector2(960, 600), new Vector2(400, 30)).gameObject;
        card.healthRate = SceneKit.UI("HealthRate", card.transform, new Vector2(960, 550), new Vector2(400, 30)).gameObject;
        card.speedRate = SceneKit.UI("SpeedRate", card.transform, new Vector2(960, 500), new Vector2(400, 30)).gameObject;
        foreach (GameObject rate in new[] { card.damRate, card.healthRate, card.speedRate })
        {
            // Each rate bar gets a Fill image at its own position; the Vector3 position converts
            // to a Vector2, dropping z.
            SceneKit.UI<Image>("Fill", rate.transform, rate.transform.position, new Vector2(400, 30));
        }
        enemyIntroManager.enemyIntroBehaviour = card;
        // The panel stays hidden until the intro manager shows it.
        enemyIntroManager.panel.SetActive(false);
    }

    /// <summary>
    /// skulls goes into the intro's level field; for example Intro(0, 4, "IronMan", 5, bossPrefab)
    /// gets a one-second clip named intro_IronMan and a text asset reading "IronMan walks to the
    /// barrier."
    /// </summary>
    static EnemyIntro Intro(int stage, int level, string name, int skulls, GameObject prefab)
    {
        return new EnemyIntro
        {
            stageIndex = stage, levelIndex = level, zombieName = name, level = skulls, zombiePrefab = prefab,
            animClip = new AnimationClip { name = "intro_" + name, length = 1f },
            textAsset = new TextAsset(name + " walks to the barrier.")
        };
    }

    static partial void Wire()
    {
        // Two intros, both on stage 0: a two-skull zombie on level 0 using the ZombieNormalA
        // prefab, and the five-skull IronMan boss on level 4.
        enemyIntroManager.enemyIntros = new[]
        {
            Intro(0, 0, "Zombie", 2, zombiePrefabs[0]),
            Intro(0, 4, "IronMan", 5, bossPrefab)
        };
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Each watcher turns one event type into a time-stamped line; the boss line prints current
    /// over maximum health.
    /// </summary>
    static partial void TraceDrops()
    {
        Watch<OnPlayerReceiveAmmoDrop>(e => At() + "ammo item dropped");
        Watch<OnPlayerReceiveHPDrop>(e => At() + "health item dropped");
        Watch<OnReceiveGoldDrop>(e => At() + "gold item dropped");
        Watch<OnReceiveRubyDrop>(e => At() + "ruby item dropped");
        Watch<OnComboChange>(e => At() + "combo " + e.currentCombo);
        Watch<OnBossHealthChange>(e => At() + "boss " + e.currentHeath + "/" + e.maxHealth);
    }
}
