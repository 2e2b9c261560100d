/*
 * Drives the MainMenu scene through EngineHost and checks its meta systems from outside: volumes
 * and a pending mini-game reward applied at boot, weapon upgraders with saved levels and derived
 * stats, and the quest list with its progress, notices and claims. State passes through
 * PlayerPrefs keys and EventManager events. A test that wants prefs read at boot sets them after
 * TestKit.Load and before the first step. Quest tests raise OnEnemyDead, OnPlayerDead and
 * OnComboChange directly instead of playing. Record, Pref and Count are the read-back helpers the
 * asserts rely on.
 */
using System.Collections.Generic;
using KnockerGame;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>MainMenu meta: boot and money, upgrades, quests, through the scene the start builds.</summary>
public class MainMenuMetaTests
{
    /// <summary>
    /// Subscribe before the action under test. Each event raised afterwards is appended in order,
    /// and the list keeps growing for the rest of the test.
    /// </summary>
    static List<T> Record<T>() where T : IEventParameterBase
    {
        List<T> seen = new List<T>();
        EventManager.Instance.AddListener<T>(seen.Add);
        return seen;
    }

    /// <summary>
    /// The -1 default tells a key never written apart from one written as 0. VISIT_GAME is -1 early
    /// in boot for this reason.
    /// </summary>
    static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

    /// <summary>
    /// Counts log lines that contain the text, so a test can check that a message appeared exactly
    /// once.
    /// </summary>
    static int Count(string line) { return EngineHost.Log.FindAll(l => l.Contains(line)).Count; }

    [Fact]
    public void Boot_AppliesVolumes_PaysPendingRubies_ThenHidesProtectScreen()
    {
        TestKit.Load("MainMenu");
        // Saved settings, and a reward left by the mini-game.
        PlayerPrefs.SetFloat("MUSIC_VOLUME", 0.3f);
        PlayerPrefs.SetFloat("SOUND_VOLUME", 0.6f);
        PlayerPrefs.SetInt("TOTAL_RUBYS", 10);
        // Key 2 with value 50 pays rubies: one OnRubyChange of 50 on the saved 10 gives 60, and
        // both reward prefs go back to 0.
        RewardManager.SetRewardKey(2);
        RewardManager.SetRewardValue(50);
        List<OnRubyChange> rubies = Record<OnRubyChange>();

        // The protect screen is up from the first frame and still up at 0.2 seconds, after volumes
        // and rubies are applied. By 2.2 seconds it is hidden and VISIT_GAME has become 1.
        EngineHost.Step();
        Assert.True(MainMenuScene.protectScreen.activeSelf);
        EngineHost.RunSeconds(0.2f);
        // The first AudioSource plays menuMusic at MUSIC_VOLUME, and the second takes
        // SOUND_VOLUME.
        AudioSource[] sources = MainMenuScene.soundManager.GetComponents<AudioSource>();
        Assert.Equal(0.3f, sources[0].volume);
        Assert.True(sources[0].isPlaying);
        Assert.Same(MainMenuScene.soundManager.menuMusic, sources[0].clip);
        Assert.Equal(0.6f, sources[1].volume);
        Assert.Single(rubies);
        Assert.Equal(50, rubies[0].changeAmounts);
        Assert.Equal(60, rubies[0].currentTotalRubys);
        Assert.Equal(0, Pref("REWARD_KEY"));
        Assert.Equal(0, Pref("REWARD_VALUE"));
        Assert.True(MainMenuScene.protectScreen.activeSelf);
        Assert.Equal(-1, Pref("VISIT_GAME"));

        EngineHost.RunSeconds(2f);
        Assert.False(MainMenuScene.protectScreen.activeSelf);
        Assert.Equal(1, Pref("VISIT_GAME"));
    }

    [Fact]
    public void Boot_PaysGoldOnce_PaysNothingForOtherIds_AndCountsTheFirstVisitOnly()
    {
        TestKit.Load("MainMenu");
        // Key 1 pays gold: 200 after the first boot.
        RewardManager.SetRewardKey(1);
        RewardManager.SetRewardValue(200);
        EngineHost.RunSeconds(2.5f);
        Assert.Equal(200, MoneySystem.Instance.GetGolds());

        // The next two boots, one with nothing pending and one with key 4 and value 99, raise no
        // OnGoldChange. Gold stays 200, rubies stay 0, the key is cleared and VISIT_GAME stays 1.
        List<OnGoldChange> golds = Record<OnGoldChange>();
        SceneManager.LoadScene("MainMenu");
        EngineHost.RunSeconds(2.5f);
        RewardManager.SetRewardKey(4);
        RewardManager.SetRewardValue(99);
        SceneManager.LoadScene("MainMenu");
        EngineHost.RunSeconds(2.5f);

        Assert.Empty(golds);
        Assert.Equal(200, MoneySystem.Instance.GetGolds());
        Assert.Equal(0, MoneySystem.Instance.GetRubys());
        Assert.Equal(0, Pref("REWARD_KEY"));
        Assert.Equal(1, Pref("VISIT_GAME"));
    }

    [Fact]
    public void Upgrade_NeedsUnlock_SavesTheLevel_BuildsTheWeapon_AndAReloadedMenuLoadsIt()
    {
        TestKit.Load("MainMenu");
        EngineHost.Step();
        List<OnUpgradeSuccess> upgrades = Record<OnUpgradeSuccess>();
        AK47Upgrader ak47 = MainMenuScene.ak47Upgrader;

        // Upgrade on a locked weapon leaves the level at 0, raises no event and logs the lock
        // message once.
        ak47.Upgrade();
        Assert.Equal(0, ak47.currentLevel);
        Assert.Empty(upgrades);
        Assert.Equal(1, Count("this weapon is locking"));
        ak47.Unlock();
        ak47.Upgrade();
        ak47.Upgrade();
        Assert.Equal(1, Pref("AK47_UNLOCK"));
        Assert.Equal(2, Pref("AK47_LEVEL"));
        // Each Upgrade raises one OnUpgradeSuccess carrying the new level.
        Assert.Equal(new[] { 1, 2 }, upgrades.ConvertAll(u => u.currentLevel));
        AK47Infor infor = Assert.IsType<AK47Infor>(upgrades[1].baseInfor);
        Assert.Equal(121f, infor.damage, 3);
        Assert.Equal(300, infor.Cost.gold);

        // BuildWeaponObject with no level argument uses the current level 2, so it carries the
        // same damage, 121, as the level-2 info.
        Weapon_AK47 weapon = ak47.BuildWeaponObject().GetComponent<Weapon_AK47>();
        Assert.Equal(WEAPON_TYPE.AK47, weapon.type);
        Assert.Equal(121f, weapon.damage, 3);
        // fireRate falls by a factor of 0.95 per level: 0.15 × 0.95 × 0.95 ≈ 0.1354 at level 2.
        Assert.Equal(0.15f * 0.95f * 0.95f, weapon.fireRate, 4);
        Assert.Equal(36, weapon.ammoInClip);
        Assert.Equal(6, weapon.maxClip);
        Assert.Equal(1, weapon.zombieThoughCount);

        // A reloaded MainMenu has a new upgrader that reads AK47_LEVEL and AK47_UNLOCK back.
        SceneManager.LoadScene("MainMenu");
        EngineHost.Step();
        Assert.NotSame(ak47, MainMenuScene.ak47Upgrader);
        Assert.Equal(2, MainMenuScene.ak47Upgrader.currentLevel);
        Assert.True(MainMenuScene.ak47Upgrader.isUnlock);
    }

    [Fact]
    public void Upgrade_AtMaxLevel_StaysAndRaisesNoEvent()
    {
        TestKit.Load("MainMenu");
        // Level 5 is saved before the first step, so it is read at boot. One upgrade reaches 6.
        // After that CanUpgrade is false, and another Upgrade only logs "can't upgrade more".
        PlayerPrefs.SetInt("M4A1_LEVEL", 5);
        EngineHost.Step();
        List<OnUpgradeSuccess> upgrades = Record<OnUpgradeSuccess>();
        GeneralWeaponUpgrader m4a1 = MainMenuScene.m4a1Upgrader;
        m4a1.Unlock();
        Assert.True(m4a1.CanUpgrade());
        m4a1.Upgrade();
        Assert.False(m4a1.CanUpgrade());
        m4a1.Upgrade();
        Assert.Equal(6, m4a1.currentLevel);
        Assert.Equal(6, Pref("M4A1_LEVEL"));
        Assert.Equal(new[] { 6 }, upgrades.ConvertAll(u => u.currentLevel));
        Assert.Equal(1, Count("can't upgrade more"));
    }

    [Fact]
    public void LevelInfo_CompoundsStats_GrowsCostLinearly_AndPicksTheBarrier()
    {
        TestKit.Load("MainMenu");
        EngineHost.Step();

        AnacondaUpgradeInfor anaconda = (AnacondaUpgradeInfor)MainMenuScene.anacondaUpgrader.GetInfor(2);
        // Anaconda stats grow by 1.1 per level: affectDamage is 3300 at level 1 and 3630 at level
        // 2, and the cost is 900 gold at level 2.
        Assert.Equal(3630f, anaconda.affectDamage, 2);
        Assert.Equal(1.815f, anaconda.affectRadius, 4);
        Assert.Equal(900, anaconda.Cost.gold);
        Weapon_AnacondaBlood blood = MainMenuScene.anacondaUpgrader.BuildWeaponObject(1).GetComponent<Weapon_AnacondaBlood>();
        Assert.Equal(3300f, blood.rangeAffectInfo.damage, 2);
        Assert.Equal(3.3f, blood.rangeAffectInfo.duration, 4);
        Assert.Equal(110f, blood.damage, 3);
        // Barret's level-1 hit explosion has damage 2200 and radius 1.1.
        Weapon_Barret_M82A1 barret = MainMenuScene.barretUpgrader.BuildWeaponObject(1).GetComponent<Weapon_Barret_M82A1>();
        Assert.Equal(2200f, barret.hitExplosionDamage, 2);
        Assert.Equal(1.1f, barret.hitExplosionRadius, 4);

        BarrierUpgrader barrier = MainMenuScene.barrierUpgrader;
        // Barrier levels map to prefabs: level 0 gives Barrier_0, level 2 gives Barrier_1 and
        // level 3 gives Barrier_2. Level 2 costs 600 gold.
        Assert.Equal("Barrier_1", ((BarrierInfor)barrier.GetInfor(2)).barrierPrefab.name);
        Assert.Equal("Barrier_2", ((BarrierInfor)barrier.GetInfor(3)).barrierPrefab.name);
        Assert.Equal("Barrier_0", ((BarrierInfor)barrier.GetInfor(0)).barrierPrefab.name);
        Assert.Equal(600, barrier.GetInfor(2).Cost.gold);

    }

    /// <summary>Opens the list with the scene's ButtonMissions; the grid lays the rows out at the frame's end.</summary>
    static List<ListQuestItem> ShowQuests()
    {
        EngineHost.Click(MainMenuScene.tutTargetButton.gameObject);
        EngineHost.Step();
        // Rows come back in the grid's child order, and the tests index quests by that order.
        return new List<ListQuestItem>(GameQuestManager.Instance.questGrid.GetComponentsInChildren<ListQuestItem>());
    }

    /// <summary>
    /// Reads the TextMeshProUGUI at a child path under the row, such as "Title" or
    /// "ProgressBar/Completed".
    /// </summary>
    static string Text(ListQuestItem row, string path) { return row.transform.Find(path).GetComponent<TextMeshProUGUI>().text; }

    static Button Claim(ListQuestItem row) { return row.transform.Find("Claim").GetComponent<Button>(); }

    static void Kill(EnemyType type, DamageableWeapon weapon = DamageableWeapon.M4A1)
    {
        // Raises OnEnemyDead directly with only the enemy type and the last weapon set.
        EventManager.Instance.TriggerEvent(new OnEnemyDead { deadInfomation = new EnemyDeadInfomation { enemyType = type, lastDamagedWeapon = weapon } });
    }

    [Fact]
    public void Quest_CountsKills_NotifiesOnce_AndItsRowClaimsTheReward()
    {
        TestKit.Load("MainMenu");
        EngineHost.RunSeconds(2.5f);
        // Eleven normal kills pass the target of 10, and the tank kill does not count toward it.
        // The quest completes once: a single log line and the notice with icon 0. The saved pref
        // holds 10 while the row shows 11/10.
        for (int i = 0; i < 11; i++) Kill(EnemyType.Zombie_Normal);
        Kill(EnemyType.Zombie_Tank);

        GameQuestManager quests = GameQuestManager.Instance;
        Assert.True(quests.notificationPanel.activeSelf);
        Assert.Equal("Kill 10 Zombie Normal", quests.notificationText.text);
        Assert.Same(quests.icons[0], quests.notificationIcon.sprite);
        Assert.Equal(1, Count("Quest completed: Kill 10 Zombie Normal"));
        Assert.Equal(10, Pref("QuestKillZombieType_Zombie_Normal_SAVE"));
        for (int i = 0; i < 3; i++) EventManager.Instance.TriggerEvent(new OnPlayerDead());

        List<ListQuestItem> rows = ShowQuests();
        Assert.Equal(7, rows.Count);
        Assert.Equal("1", rows[0].textNumber.text);
        Assert.Equal("Kill 10 Zombie Normal", Text(rows[0], "Title"));
        Assert.Equal("11/10", Text(rows[0], "ProgressBar/Completed"));
        Assert.Equal("100", Text(rows[0], "Rewards/Gold/Text"));
        Assert.False(rows[0].rubyReward.activeSelf);
        // Row 0 pays 100 gold with no ruby part, and its claim is enabled because the target is
        // met.
        Assert.True(Claim(rows[0]).interactable);
        Assert.Equal("0/5", Text(rows[2], "ProgressBar/Completed"));
        Assert.False(Claim(rows[2]).interactable);

        // A tap on row 5's claim, where the grid placed it over the screens, pays row 5 only.
        List<OnGoldChange> golds = Record<OnGoldChange>();
        // After layout, row 4's claim sits at screen point (1380, 450). A tap there pays 100 gold,
        // and row 0's title stays the same.
        Assert.Equal(new Vector2(1380, 450), (Vector2)Claim(rows[4]).transform.position);
        EngineHost.Tap(new Vector2(1380, 450));
        Assert.Equal(100, Assert.Single(golds).currentTotalGolds);
        Assert.Equal("Kill 10 Zombie Normal", Text(rows[0], "Title"));
        // Row 2's claim is disabled and pays nothing. Row 0's claim pays 100 more, for 200, and
        // moves its target index to 1. That target is 50 with a ruby reward, and the progress of
        // 11 carries over.
        EngineHost.Click(Claim(rows[2]).gameObject);
        EngineHost.Click(Claim(rows[0]).gameObject);
        Assert.Equal(2, golds.Count);
        Assert.Equal(200, golds[1].currentTotalGolds);
        Assert.Equal(1, Pref("QuestKillZombieType_Zombie_Normal_SAVE_TARGET_INDEX"));
        Assert.Equal("Kill 50 Zombie Normal", Text(rows[0], "Title"));
        Assert.Equal("11/50", Text(rows[0], "ProgressBar/Completed"));
        Assert.True(rows[0].rubyReward.activeSelf);
        Assert.False(Claim(rows[0]).interactable);

        // The notice hides about two seconds after it was shown.
        EngineHost.RunSeconds(2.1f);
        Assert.False(quests.notificationPanel.activeSelf);
    }

    [Fact]
    public void Quests_CountOnlyTheirOwnEvents_AndLoadSavedProgress()
    {
        TestKit.Load("MainMenu");
        PlayerPrefs.SetInt("QuestReachCombos_SAVE", 4);
        EngineHost.Step();

        // Weapon kills: another weapon or a paused count adds nothing.
        GameQuestManager.Instance.canCalculateProgress = false;
        for (int i = 0; i < 20; i++) Kill(EnemyType.Zombie_Fly, DamageableWeapon.AK47);
        EventManager.Instance.TriggerEvent(new OnPlayerDead());
        GameQuestManager.Instance.canCalculateProgress = true;
        for (int i = 0; i < 19; i++) Kill(EnemyType.Zombie_Fly, DamageableWeapon.AK47);
        Kill(EnemyType.Zombie_Fly, DamageableWeapon.M4A1);
        Assert.Equal(0, Count("Quest completed"));
        Kill(EnemyType.Zombie_Fly, DamageableWeapon.AK47);
        Assert.Equal(1, Count("Quest completed: Kill 20 zombies with AK47"));

        // Combos: one more on the saved four.
        EventManager.Instance.TriggerEvent(new OnComboChange { currentCombo = 2 });
        Assert.Equal(1, Count("Quest completed: Make 5 combos"));

        // Spending: gains are not counted, each spend is saved.
        MoneySystem.Instance.AddGolds(5000);
        MoneySystem.Instance.AddGolds(-600);
        MoneySystem.Instance.AddRubys(-600);
        Assert.Equal(600, Pref("QuestSpendMoney_Gold_SAVE"));
        Assert.Equal(0, Count("Quest completed: Spend"));
        MoneySystem.Instance.AddGolds(-400);
        Assert.Equal(1, Count("Quest completed: Spend 1,000 Gold"));

        // Deaths count even while paused, and each one below the target is saved.
        EventManager.Instance.TriggerEvent(new OnPlayerDead());
        // The death raised while counting was paused counts too, so this one makes 2. The next
        // makes 3 and completes the fall quest.
        Assert.Equal(2, Pref("QuestTryToDead_SAVE"));
        EventManager.Instance.TriggerEvent(new OnPlayerDead());
        Assert.Equal(1, Count("Quest completed: Fall 3 times"));
    }

    [Fact]
    public void LastTarget_Claimed_MarksTheQuestCompleted()
    {
        TestKit.Load("MainMenu");
        EngineHost.Step();
        for (int i = 0; i < 3; i++) EventManager.Instance.TriggerEvent(new OnPlayerDead());
        List<ListQuestItem> rows = ShowQuests();

        // Row 4 is the death quest at its last target. Claiming sets REWARDED_ALL to 1 and the
        // target index back to 0, shows COMPLETED and hides the claim and reward parts. A later
        // ClaimReward adds nothing to the 100 gold.
        EngineHost.Click(Claim(rows[4]).gameObject);
        Assert.Equal(1, Pref("QuestTryToDead_SAVE_REWARDED_ALL"));
        Assert.Equal(0, Pref("QuestTryToDead_SAVE_TARGET_INDEX"));
        Assert.Equal("COMPLETED", Text(rows[4], "ProgressBar/Completed"));
        Assert.False(Claim(rows[4]).gameObject.activeSelf);
        Assert.False(rows[4].rewardPanel.activeSelf);
        GameQuestManager.Instance.questItems[4].ClaimReward();
        Assert.Equal(100, MoneySystem.Instance.GetGolds());
    }

    [Fact]
    public void UpgradeQuests_FollowTheUpgradersLevels()
    {
        TestKit.Load("MainMenu");
        EngineHost.Step();
        AK47Upgrader ak47 = MainMenuScene.ak47Upgrader;
        ak47.Unlock();
        // Reaching level 1 completes nothing. The level-2 target completes once, and the quest
        // pref holds 2 after three upgrades.
        ak47.Upgrade();
        Assert.Equal(0, Count("Quest completed"));
        ak47.Upgrade();
        ak47.Upgrade();
        Assert.Equal(1, Count("Quest completed: Upgrade the AK47 to level 2"));
        Assert.Equal(2, Pref("QuestUpgradeWeapon_AK47_SAVE"));

        // Upgrading grenade upgrader 1 does not complete the grenade quest. Upgrader 0 does.
        MainMenuScene.grenadeUpgraders[1].Unlock();
        MainMenuScene.grenadeUpgraders[1].Upgrade();
        Assert.Equal(0, Count("Quest completed: Upgrade the grenade"));
        MainMenuScene.grenadeUpgraders[0].Unlock();
        MainMenuScene.grenadeUpgraders[0].Upgrade();
        Assert.Equal(1, Count("Quest completed: Upgrade the grenade to level 1"));

        // Claimed, the weapon quest moves to level 4, which the saved level 3 has not reached.
        List<ListQuestItem> rows = ShowQuests();
        EngineHost.Click(Claim(rows[5]).gameObject);
        Assert.Equal("3/4", Text(rows[5], "ProgressBar/Completed"));
        ak47.Upgrade();
        Assert.Equal(1, Count("Quest completed: Upgrade the AK47 to level 4"));

        // A level saved before the quests start completes the target without a notice.
        TestKit.Load("MainMenu");
        PlayerPrefs.SetInt("AK47_LEVEL", 2);
        EngineHost.Step();
        // questItems[5] is the AK47 upgrade quest, the same row index claimed above.
        Assert.True(GameQuestManager.Instance.questItems[5].IsCompleteCurrentTarget());
        Assert.Equal(0, Count("Quest completed"));
    }
}
