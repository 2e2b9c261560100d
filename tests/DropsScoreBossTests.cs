/*
 * Drives the GamePlay scene with EngineHost's simulated time and checks drops, money, combo score,
 * HUD notices and the bosses' parts through EventManager events and component state. Every test
 * calls Load or TestKit.Load first, and xUnit builds a new instance for each test, so log, kills
 * and lastShotAt start empty. Load's listeners write entries such as "gold@3" into log, which tie
 * each payment to the number of kills counted when it arrived. KillOne and KillFor kill enemies by
 * calling TakeDamage directly while time runs, and lastShotAt lets a listener compare where an
 * item appears with where the last zombie was hit.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Drops, score and combo, in-game notices and the bosses' parts in the GamePlay scene.</summary>
public class DropsScoreBossTests
{
    /// <summary>
    /// Every TakeDamage call in this class passes this AK47 bullet hit.
    /// </summary>
    static readonly DamageExtraInfomation Shot = new DamageExtraInfomation { damageByWeapon = DamageableWeapon.AK47, damageByType = DamagedByType.BULLET };
    /// <summary>
    /// Entries are a drop kind, an @, and the value of kills when that payment event arrived; Count
    /// matches them by the kind.
    /// </summary>
    List<string> log = new List<string>();
    /// <summary>
    /// Bumped by the OnEnemyDead listener added in Load, so it counts every death, not only those
    /// from KillOne.
    /// </summary>
    int kills;
    /// <summary>
    /// Set by KillOne just before its hit; the first test copies it when the health drop is paid
    /// and expects the item near that point.
    /// </summary>
    Vector3 lastShotAt;

    /// <summary>Loads GamePlay and records kills, drops and payments.</summary>
    void Load()
    {
        TestKit.Load("GamePlay");
        EventManager.Instance.AddListener<OnEnemyDead>(e => kills++);
        // Each payment is logged with the kill count at that moment, e.g. "hp@1" for a health drop
        // paid after one kill.
        EventManager.Instance.AddListener<OnReceiveGoldDrop>(e => log.Add("gold@" + kills));
        EventManager.Instance.AddListener<OnReceiveRubyDrop>(e => log.Add("ruby@" + kills));
        EventManager.Instance.AddListener<OnPlayerReceiveHPDrop>(e => log.Add("hp@" + kills));
        EventManager.Instance.AddListener<OnPlayerReceiveAmmoDrop>(e => log.Add("ammo@" + kills));
    }

    /// <summary>Shoots one walking zombie dead, as an AK47 hit does.</summary>
    bool KillOne()
    {
        // Takes the first enemy, in FindObjectsOfType order, whose IsActive is true; ones that
        // have stopped to attack have IsActive false and are skipped. Returning true lets KillFor
        // call it again until no walking enemy is left.
        foreach (BaseEnemy enemy in Object.FindObjectsOfType<BaseEnemy>())
        {
            if (!enemy.IsActive) continue;
            lastShotAt = enemy.transform.position;
            enemy.TakeDamage(10000f, Shot);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Time goes in 0.5 s steps, and after each every walking enemy is killed, so zombies die soon
    /// after they come out. 0.5 adds up exactly in float, so KillFor(40f) runs 80 steps and
    /// KillFor(1f) runs 2.
    /// </summary>
    void KillFor(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.5f)
        {
            EngineHost.RunSeconds(0.5f);
            while (KillOne()) { }
        }
    }

    /// <summary>
    /// Counts entries by prefix, so Count("gold") counts every gold payment, whatever kill it came
    /// at.
    /// </summary>
    int Count(string prefix) { return log.FindAll(l => l.StartsWith(prefix)).Count; }

    /// <summary>
    /// The Vector3 arguments become Vector2, so depth is ignored and only x and y must lie within
    /// 0.05 units.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector2.Distance(expected, actual) < 0.05f, expected + " != " + actual);
    }

    [Fact]
    public void KillsDropTheQueuedItemsWhereTheZombieDiedAndPayThePlayer()
    {
        Load();
        PlayerController player = GamePlayScene.player;
        Vector3 shotAt = default, itemAt = default, coinAt = default, rubyAt = default;
        // Each listener reads its item's position at the moment the payment event arrives, while
        // that item object is still in the scene.
        EventManager.Instance.AddListener<OnPlayerReceiveHPDrop>(e => { shotAt = lastShotAt; itemAt = Object.FindObjectOfType<HealthDroppingItem>().transform.position; });
        EventManager.Instance.AddListener<OnGoldChange>(e => coinAt = Object.FindObjectOfType<CoinItemFly>().transform.position);
        EventManager.Instance.AddListener<OnRubyChange>(e => rubyAt = Object.FindObjectOfType<RubyDroppingItem>().transform.position);
        // Runs past the ready countdown, which GamePlayLevelTests sees end after about 4.4 s.
        EngineHost.RunSeconds(5f);
        // Below half health, which queues a health item for a coming kill.
        player.Health = 0.45f * player.maxHealth;

        KillFor(40f);

        // 15 is every zombie of the level, which the currency test below also relies on.
        Assert.Equal(15, kills);
        // The health item came on the next kill and healed half the max health.
        Assert.Equal(new[] { "hp@1" }, log.FindAll(l => l.StartsWith("hp")));
        // 0.45 before the pickup plus a heal of half the max gives 0.95.
        Assert.Equal(0.95f * player.maxHealth, player.Health);
        Near(shotAt, itemAt);
        // Coins fly to the gold counter, the ruby to GamePlayMenu's ruby target.
        Near(Camera.main.ScreenToWorldPoint(new Vector2(150f, 1020f)), coinAt);
        // rubyTargetPosition is a UI object whose world position is a screen point, so it goes
        // through ScreenToWorldPoint just like the fixed (150, 1020) point of the gold counter.
        Near(Camera.main.ScreenToWorldPoint(GamePlayScene.gamePlayMenu.rubyTargetPosition.transform.position), rubyAt);
        // Exact-wave gold 50 and currency gold 30 over 3 coins each (16 and 10 a coin), ruby 2.
        Assert.Equal(2, Count("gold"));
        Assert.Equal(1, Count("ruby"));
        // 50 over 3 coins is 16 a coin in integer division, so the wave gold pays 48 and drops the
        // 2 left over; 30 splits evenly into three 10s.
        Assert.Equal(48 + 30, MoneySystem.Instance.GetGolds());
        Assert.Equal(2, MoneySystem.Instance.GetRubys());
    }

    [Fact]
    public void AmmoDropComesOnceTheReserveHalvesAndAddsAClipToEachGun()
    {
        Load();
        EngineHost.RunSeconds(5f);
        PlayerController player = GamePlayScene.player;
        BaseWeapon ak47 = player.CurrentWeapon;
        // Reserve clips at the start: AK47 5 + Anaconda 2 + Barret 2 + Rocket 0; the fifth reload leaves 4 of 9.
        for (int i = 0; i < 4; i++) { ak47.Reload(); EngineHost.RunSeconds(1.1f); }
        // Drops come out on kills; with 5 of 9 clips left, none of them is ammo.
        KillFor(1f);
        Assert.Equal(0, Count("ammo"));
        // The fifth reload leaves 4 of 9, under half (4.5), so the next kills bring the ammo drop.
        ak47.Reload();
        EngineHost.RunSeconds(1.1f);
        KillFor(1f);

        Assert.Equal(1, Count("ammo"));
        Assert.Equal(2, ak47.RestClip);
    }

    [Fact]
    public void HealthLogicWaitsForItsItemThenReArmsUntilItsListIsUsed()
    {
        Load();
        EngineHost.RunSeconds(5f);
        PlayerController player = GamePlayScene.player;
        float max = player.maxHealth;
        // Half health queues the first item; while it is pending nothing more is queued.
        player.Health = 0.45f * max;
        player.Health = 0.4f * max;
        // The pending item is paid on one of these kills.
        KillFor(2f);
        Assert.Equal(1, Count("hp"));
        // The heal is added to the health at pickup, not when the item was queued: 0.4 + 0.5 = 0.9
        // of max.
        Assert.Equal(0.9f * max, player.Health);
        // Above half, so no new item is queued and the count stays 1.
        player.Health = 0.6f * max;
        KillFor(2f);
        Assert.Equal(1, Count("hp"));
        // Exactly half queues the second item, which heals 0.5 + 0.5 = the full max.
        player.Health = 0.5f * max;
        KillFor(2f);
        Assert.Equal(max, player.Health);
        // Both items of the list are used: no more health drops.
        player.Health = 0.25f * max;
        int killed = kills;
        KillFor(3f);
        // Proves that kills really happened in these 3 s, so the missing third drop is not down to
        // a lack of kills.
        Assert.True(kills > killed);
        Assert.Equal(2, Count("hp"));
        Assert.Equal(0.25f * max, player.Health);
    }

    [Fact]
    public void CurrencyNeedsTwoZombiesPerItemAndTheBucketRefusesPastOrTakenKills()
    {
        Load();
        // info is the first currency entry; the six copies bring the list to the 8 items counted
        // in the comment below.
        var info = GamePlayScene.dropLogicCurrency._informations[0];
        // 8 currency items need 16 zombies; the level has 15, so none is queued.
        for (int i = 0; i < 6; i++) GamePlayScene.dropLogicCurrency._informations.Add(info);
        KillFor(40f);
        Assert.Equal(15, kills);
        // The one gold left is the exact-wave gold; the currency list, which paid the gold 30 and
        // the ruby in the first test, gives nothing.
        Assert.Equal(1, Count("gold"));
        Assert.Equal(0, Count("ruby"));

        DroppingItemManager manager = GamePlayScene.droppingItemManager;
        // The first argument is a kill number: 15 has already happened, 16 is still free and takes
        // the item, and a second item for 16 is refused because that slot is taken.
        Assert.Equal(ReturnResult.Fail, manager.AddDropItemToWaitingBucket(15, info));
        Assert.Equal(ReturnResult.Success, manager.AddDropItemToWaitingBucket(16, info));
        Assert.Equal(ReturnResult.Fail, manager.AddDropItemToWaitingBucket(16, info));
    }

    /// <summary>
    /// Indexes only the enemies whose IsActive is true, in FindObjectsOfType order; too few of them
    /// throw IndexOutOfRangeException.
    /// </summary>
    static T Walking<T>(int index) where T : BaseEnemy
    {
        return Array.FindAll(Object.FindObjectsOfType<T>(), e => e.IsActive)[index];
    }

    [Fact]
    public void QuickKillsMakeACombo_TheScoreCountsUpWithItsBonus()
    {
        TestKit.Load("GamePlay");
        var combos = new List<int>();
        EventManager.Instance.AddListener<OnComboChange>(e => combos.Add(e.currentCombo));
        // By 7.5 s the test needs at least two walking ZombieNormal and one walking ZombieFly.
        EngineHost.RunSeconds(7.5f);
        // Three kills in one moment: combos 0, 1 and 2 add floor(score x combo x 0.1).
        ZombieNormal first = Walking<ZombieNormal>(0), second = Walking<ZombieNormal>(1);
        ZombieFly fly = Walking<ZombieFly>(0);
        // Combo 0 adds nothing, combo 1 adds score / 10 and combo 2 adds score * 2 / 10, with
        // integer division as the floor; e.g. a score of 25 at combo 2 adds 50 / 10 = 5.
        int expected = first.score + second.score + second.score / 10 + fly.score + fly.score * 2 / 10;
        first.TakeDamage(1000f, Shot);
        second.TakeDamage(1000f, Shot);
        fly.TakeDamage(1000f, Shot);
        // The text is read after 0.6 s, which the test takes as enough for the count-up to reach
        // the total.
        EngineHost.RunSeconds(0.6f);

        // OnComboChange is expected only for combos 1 and 2, not for the first kill.
        Assert.Equal(new[] { 1, 2 }, combos);
        Assert.Equal(expected, ScoreController.Instance.CurrentScore);
        // Three groups of three digits; a total under 1000 fills the last group, e.g. 87 gives
        // "000 000 087".
        Assert.Equal("000 000 " + expected.ToString("000"), GamePlayScene.scoreController.textScore.text);
        Assert.Equal("x2", GamePlayScene.scoreComboEffect.textCombo.text);
        Assert.Equal(1f, GamePlayScene.scoreComboEffect.comboGroup.alpha);

        // A gap longer than 1.5 s ends the combo: the next kill has no bonus.
        EngineHost.RunSeconds(1.5f);
        Assert.Equal(0f, GamePlayScene.scoreComboEffect.comboGroup.alpha);
        ZombieThrower thrower = Walking<ZombieThrower>(0);
        expected += thrower.score;
        thrower.TakeDamage(1000f, Shot);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal("000 000 " + expected.ToString("000"), GamePlayScene.scoreController.textScore.text);
        // The lone thrower kill raises no OnComboChange, so the list still holds just the two
        // earlier values.
        Assert.Equal(2, combos.Count);

        NumberCounterEffect counter = GamePlayScene.numberCounter;
        counter.AddValue(1234);
        // Ten frames in, the counter is still counting up; by 60 frames it shows the whole value.
        EngineHost.Step(10);
        Assert.NotEqual(1234.ToString("N0"), counter.textCounter.text);
        EngineHost.Step(50);
        // N0 adds group separators of the current culture, so the expected text is built the same
        // way.
        Assert.Equal(1234.ToString("N0"), counter.textCounter.text);
        // SetValue jumps straight to the value, with no frame stepped and no count-up.
        counter.SetValue(0);
        Assert.Equal("0", counter.textCounter.text);

        // The float shows its text and has a velocity on its Rigidbody after two frames, and the
        // test expects it destroyed within a second more.
        RewardScoreFloatUI reward = Object.Instantiate(GamePlayScene.rewardScoreFloatPrefab).GetComponent<RewardScoreFloatUI>();
        reward.SetText("+28");
        EngineHost.Step(2);
        Assert.Equal("+28", reward.TextScore.text);
        Assert.NotEqual(Vector3.zero, reward.GetComponent<Rigidbody>().velocity);
        EngineHost.RunSeconds(1f);
        Assert.True(reward == null);
    }

    [Fact]
    public void WarningShowsGreenOrRedAndHides_BackupNoticeClosesAfter3s_PaymentShowsTheCost()
    {
        TestKit.Load("GamePlay");
        WarningMenu warning = GamePlayScene.warningMenu;
        WarningMenu.Show("Boss incoming", WarningType.Dangerous);
        // After 0.7 s the fade-in is expected complete, with alpha at 1.
        EngineHost.RunSeconds(0.7f);
        Assert.True(warning.gameObject.activeSelf);
        Assert.Equal(1f, warning.GetComponent<CanvasGroup>().alpha);
        Assert.Equal("Boss incoming", warning.txtMessageDangerous.text);
        Assert.False(warning.txtMessageNormal.gameObject.activeSelf);
        // The dangerous type uses the red line and red arrows, and only the dangerous text object
        // is active.
        Assert.Equal(GamePlayScene.lineRed, warning.imageLine.sprite);
        Assert.All(warning.imageArrow, arrow => Assert.Equal(GamePlayScene.arrowRed, arrow.sprite));
        WarningMenu.Hide();
        // Hide fades out, and 0.7 s later the object is inactive.
        EngineHost.RunSeconds(0.7f);
        Assert.False(warning.gameObject.activeSelf);
        // Shown again (it is kept when closed), now green.
        WarningMenu.Show("Wave 2", WarningType.Normal);
        // The normal type swaps the active text object and the sprites to green at once, with no
        // time stepped.
        Assert.True(warning.txtMessageNormal.gameObject.activeSelf);
        Assert.False(warning.txtMessageDangerous.gameObject.activeSelf);
        Assert.Equal(GamePlayScene.lineGreen, warning.imageLine.sprite);
        Assert.All(warning.imageArrow, arrow => Assert.Equal(GamePlayScene.arrowGreen, arrow.sprite));

        NotificationCallBackupMenu.Show();
        Assert.True(GamePlayScene.callBackupMenu.gameObject.activeSelf);
        // It closes by itself after 3 s: still open at 2.9 s, closed by 3.1 s.
        EngineHost.RunSeconds(2.9f);
        Assert.True(GamePlayScene.callBackupMenu.gameObject.activeSelf);
        EngineHost.RunSeconds(0.2f);
        Assert.False(GamePlayScene.callBackupMenu.gameObject.activeSelf);

        GamePlayScene.paymentNotice.ShowPayment(250);
        Assert.Equal("-250", GamePlayScene.paymentNotice.textCost.text);
        // Played lists the states the Animator was told to play; [^1] is the latest.
        Assert.Equal("ShowUp", GamePlayScene.paymentNotice.GetComponent<Animator>().Played[^1]);
    }

    [Fact]
    public void BossPartsWorkThroughTheCallsABossMakes()
    {
        TestKit.Load("GamePlay");
        // One frame is stepped before the tap.
        EngineHost.Step(1);

        // A tap across the hidden bar and the combo text goes to the field: the gun fires.
        BaseWeapon gun = GamePlayScene.player.CurrentWeapon;
        EngineHost.Tap(new Vector2(960, 1000));
        // One round left the clip, so the tap reached the field and no UI element took it.
        Assert.Equal(gun.ammoInClip - 1, gun.currentAmmoInClip);

        // Health bar follows the boss's health events (start, hit, heal, death) and fades in when enabled.
        UIBossHealthBar bar = GamePlayScene.bossHealthBar;
        BaseBoss boss = SpawnerManager.Instance.Instantiate(GamePlayScene.bossPrefab).GetComponent<BaseBoss>();
        // ActiveEnemy raises the start event, which sets the bar full.
        boss.ActiveEnemy();
        Assert.Equal(1f, bar.healthBarImage.fillAmount);
        // 1250 takes the bar to 0.75, so the boss has 5000 health: 1 − 1250 / 5000. A 250 heal
        // gives 4000 / 5000 = 0.8, and the later 5000 hit is more than the 4000 left.
        boss.TakeDamage(1250f, Shot);
        Assert.Equal(0.75f, bar.healthBarImage.fillAmount);
        boss.Heal(250f);
        Assert.Equal(0.8f, bar.healthBarImage.fillAmount, 3);
        bar.EnableHealthBar();
        // Fading the bar's CanvasGroup in takes under 1.1 s.
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(1f, bar.GetComponent<CanvasGroup>().alpha);
        bool dead = false;
        // Each OnEnemyDead overwrites dead, so it tells whether the latest death was the boss.
        EventManager.Instance.AddListener<OnEnemyDead>(e => dead = e.deadEnemy == boss);
        boss.TakeDamage(5000f, Shot);
        Assert.True(dead);
        Assert.Equal(0f, bar.healthBarImage.fillAmount);

        // Missiles fly to their target, play start then loop, and report arrival; the small one trails.
        var big = SpawnerManager.Instance.Instantiate(GamePlayScene.missileBigPrefab, new Vector3(6, 3, 0), Quaternion.identity).GetComponent<BossIronManMissileBig>();
        var small = SpawnerManager.Instance.Instantiate(GamePlayScene.missileSmallPrefab, new Vector3(6, -3, 0), Quaternion.identity).GetComponent<BossIronManMissileSmall>();
        var played = new List<string>();
        // Both missiles record their finished Spine animations into one list, so its order shows
        // each start clip ending before a loop.
        big.GetComponent<SkeletonAnimation>().AnimationState.Complete += e => played.Add(e.Animation.Name);
        small.GetComponent<SkeletonAnimation>().AnimationState.Complete += e => played.Add(e.Animation.Name);
        var arrived = new List<Component>();
        big.targetPosition = new Vector3(-4, 0, 0);
        big.OnFinishMoveToTarget = m => arrived.Add(m);
        small.targetPosition = new Vector3(-4, -1, 0);
        small.OnFinishMoveToTarget = m => arrived.Add(m);
        big.StartMoving();
        small.StartMoving();
        // The trail is looked up after two frames; the test expects it to exist by then.
        EngineHost.Step(2);
        AttachComponent trail = Object.FindObjectOfType<AttachComponent>();
        // Up to 600 frames, 10 s at the 60 frames a second that RunUntil assumes, and stops as
        // soon as both missiles have arrived.
        for (int i = 0; i < 600 && arrived.Count < 2; i++)
        {
            EngineHost.Step(1);
            // The trail follows in its Update, before the missile's coroutine moves it: one frame behind.
            if (arrived.Count == 0) Assert.True(Vector2.Distance(small.trailPosition.position, trail.transform.position) < 0.2f);
        }
        // The big missile arrives first, then the small one.
        Assert.Equal(new Component[] { big, small }, arrived);
        Near(big.targetPosition, big.transform.position);
        // Only the first three finished clips are compared: both start clips, then the big
        // missile's first loop.
        Assert.Equal(new[] { "missile_big_start", "missile_small_start", "missile_big_loop" }, played.GetRange(0, 3));

        // Kraken ink: a splash where asked for 0.4 s, then an ink sprite left there.
        BossKrakenInkSpawner inkSpawner = GamePlayScene.inkSpawner;
        // Given depth 5, the ink keeps x and y but ends at z 0.
        inkSpawner.SpawnInk(new Vector3(700, 500, 5));
        Assert.True(inkSpawner.inkSplashAnimation.activeSelf);
        // The splash lasts 0.4 s, and it is checked at 0.5 s.
        EngineHost.RunSeconds(0.5f);
        Assert.False(inkSpawner.inkSplashAnimation.activeSelf);
        // The ink is found as the child Image whose sprite is one of inkSprites.
        Image ink = Array.Find(inkSpawner.GetComponentsInChildren<Image>(), i => Array.IndexOf(inkSpawner.inkSprites, i.sprite) >= 0);
        Assert.Equal(new Vector3(700, 500, 0), ink.transform.position);

        // Intro card: bars against GameConfig's maxima 100 / 1000 / 5, boss damage x10; close hides it.
        EnemyIntroManager intro = GamePlayScene.enemyIntroManager;
        EnemyIntroBehaviour card = intro.enemyIntroBehaviour;
        // Worked against the maxima: a damage bar of 0.8 is a damage of 8, times 10 for a boss,
        // over 100, and a speed bar of 0.1 is a speed of 0.5 over 5.
        intro.Show(0, 4);
        Assert.Equal("IronMan", card.txtName.text);
        Assert.Equal(0.8f, card.damRate.GetComponentInChildren<Image>().fillAmount, 3);
        Assert.Equal(0.1f, card.speedRate.GetComponentInChildren<Image>().fillAmount, 3);
        // The card for a normal zombie plays the intro_Zombie state and sets its bars from the
        // prefab's values.
        intro.Show(0, 0);
        Assert.Equal("intro_Zombie", card.animator.Played[^1]);
        BaseEnemy zombie = GamePlayScene.zombiePrefabs[0].GetComponent<BaseEnemy>();
        Assert.Equal(zombie.damage / 100f, card.damRate.GetComponentInChildren<Image>().fillAmount, 3);
        Assert.Equal(zombie.maxHealth / 1000f, card.healthRate.GetComponentInChildren<Image>().fillAmount, 3);
        Assert.Equal(zombie.speed / 5f, card.speedRate.GetComponentInChildren<Image>().fillAmount, 3);
        // skullRow has five skulls: two lit for this zombie and four for the boss.
        Assert.Equal(new[] { true, true, false, false, false }, Array.ConvertAll(card.skullRow, skull => skull.activeSelf));
        intro.Show(0, 4);
        Assert.Equal(new[] { true, true, true, true, false }, Array.ConvertAll(card.skullRow, skull => skull.activeSelf));
        bool closed = false;
        // Clicking close calls OnCompletedCloseBtn and hides the intro.
        intro.OnCompletedCloseBtn = () => closed = true;
        EngineHost.Click(intro.closeBtn.gameObject);
        Assert.True(closed);
        Assert.False(intro.gameObject.activeSelf);
    }

    [Fact]
    public void BossPhasePicksThePhaseByHealthAndTheSkillByChance()
    {
        TestKit.Load("GamePlay");
        BossPhaseTable phase = GamePlayScene.ironManPhase;
        string called = null;
        foreach (BossIronManSkill skill in Enum.GetValues(typeof(BossIronManSkill)))
        {
            phase.AddAttackMethod((int)skill, () => called = skill.ToString());
        }
        // A second method is added for Attack; the asserts expect "Attack" and never "second
        // Attack", so the first method added for a skill is the one used.
        phase.AddAttackMethod((int)BossIronManSkill.Attack, () => called = "second Attack");
        phase.PrepareSkillInfos();

        // Phase up to 0.5: ThrowRocket <= 0.4, TriggerMinion <= 0.7, Teleport; up to 1: Attack <= 0.6, ThrowRocket.
        // Health above the max matches no phase: the first one is used.
        foreach (float health in new[] { 30f, 50f, 80f, 120f })
        {
            // Seeding the same way twice makes roll equal the draw GetAttackMethod makes, as long
            // as its first draw is the same Range(0f, 1f).
            for (int seed = 0; seed < 6; seed++)
            {
                UnityEngine.Random.InitState(seed);
                float roll = UnityEngine.Random.Range(0f, 1f);
                UnityEngine.Random.InitState(seed);
                // Health is divided by the max 100. 30 and 50 fall in the phase up to 0.5, so 0.5
                // is in that phase, 80 falls in the phase up to 1, and 120, a ratio of 1.2, falls
                // in none and takes the first phase.
                phase.GetAttackMethod(health, 100f)();
                string expected = health == 80f ? (roll <= 0.6f ? "Attack" : "ThrowRocket")
                    : roll <= 0.4f ? "ThrowRocket" : roll <= 0.7f ? "TriggerMinion" : "Teleport";
                Assert.Equal(expected, called);
            }
        }

        // Every skill type of the table must have its method before PrepareSkillInfos.
        BossPhaseTable kraken = GamePlayScene.krakenPhase;
        kraken.AddAttackMethod((int)BossKrakenAttackType.BossLightningAttack, () => { });
        // Only the lightning attack has a method, so preparing the table fails on another skill
        // type.
        Assert.Throws<KeyNotFoundException>(() => kraken.PrepareSkillInfos());
    }
}
