/*
 * Drives the KnockerGame scene frame by frame through EngineHost and checks the whack-a-zombie
 * round from outside: taps on enemies, scoring, sounds and HUD popups, the round clock and result
 * dialog, the gift-box reward with its payout in MainMenu, and the pause button. Most tests share
 * one path. StartRound loads the scene and clicks the intro's start button, WaitFor steps frames
 * until an enemy is in the wanted state, and TapOn turns that enemy's world position into a screen
 * tap. Score reads the ScoreManager singleton, so the asserts compare it with the tapped enemy's
 * own Point.
 */
using System;
using System.Linq;
using KnockerGame;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The whack-a-zombie mini-game as the start builds it: hits, the round, the gift boxes.</summary>
public class KnockerGameTests
{
    /// <summary>
    /// Sets the mode before the three frames so the intro is built for that mode. It then clicks
    /// the matching button: the gold button for NORMAL, the rewards button for any other mode.
    /// </summary>
    static void StartRound(GAME_MODE mode = GAME_MODE.REWARD)
    {
        TestKit.Load("KnockerGame");
        GameManager.Instance.GameMode = mode;
        EngineHost.Step(3);
        IntroPanel intro = UIController.Instance.IntroPanel;
        EngineHost.Click((mode == GAME_MODE.NORMAL ? intro.btnGoGetGold : intro.btnGoGetRewards).gameObject);
    }

    /// <summary>
    /// An enemy counts as risen only when its local y is at least 0.1 and its collider is on. A hit
    /// turns the collider off, so an enemy that was just hit no longer matches even while it stays
    /// at the top.
    /// </summary>
    static bool Risen(Enemy e) => e.trans.localPosition.y >= 0.1f && e.GetComponent<Collider2D>().enabled;

    /// <summary>Runs frames until a live enemy matches (tapping nothing).</summary>
    static Enemy WaitFor(Func<Enemy, bool> match)
    {
        // Checks after every single frame, so the enemy returned is in the matching state on the
        // current frame. After 1800 frames with no match, the test fails instead of looping on.
        for (int i = 0; i < 1800; i++)
        {
            EngineHost.Step(1);
            Enemy found = UnityEngine.Object.FindObjectsOfType<Enemy>().FirstOrDefault(match);
            if (found != null) return found;
        }
        throw new Exception("no such enemy in the round");
    }

    /// <summary>
    /// Camera.main projects the world point to screen coordinates, so the tap lands where the enemy
    /// is drawn.
    /// </summary>
    static void TapOn(Vector3 world) => EngineHost.Tap(Camera.main.WorldToScreenPoint(world));

    /// <summary>
    /// Gathers the text of every HUDText in the scene, so an assert can look for a popup such as
    /// "+N" among them.
    /// </summary>
    static string[] ShownHudTexts() =>
        UnityEngine.Object.FindObjectsOfType<HUDText>().Select(h => h.GetComponent<TextMeshPro>().text).ToArray();

    static Point Score => ScoreManager.Instance.Point;

    [Fact]
    public void TapOnRisenZombie_HitsScoresAndSinks()
    {
        StartRound();
        Enemy enemy = WaitFor(Risen);
        AudioSource audio = UnityEngine.Object.FindObjectOfType<KnockerGame.SoundManager>().GetComponent<AudioSource>();

        TapOn(enemy.trans.position);

        // The last animation is the enemy's own hitAnim when useHitAnim is set, and "enemy_exp"
        // otherwise.
        Assert.Equal(enemy.useHitAnim ? enemy.hitAnim.name : "enemy_exp", enemy.GetComponent<Animator>().Played.Last());
        Assert.False(enemy.GetComponent<Collider2D>().enabled);
        Assert.Equal((enemy.Point.enemyNumber, enemy.Point.goldNumber), (Score.enemyNumber, Score.goldNumber));
        Assert.NotEmpty(audio.Played);
        // "+0;-0" writes a sign either way: 2 becomes "+2" and -1 becomes "-1".
        Assert.Contains(enemy.Point.enemyNumber.ToString("+0;-0"), ShownHudTexts());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<BangTextEffect>());

        // Allows up to 130 frames for the sink. After it, the enemy is inactive and its collider
        // is enabled again.
        for (int i = 0; i < 130 && enemy.gameObject.activeSelf; i++) EngineHost.Step(1);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.True(enemy.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Round_IntroClockResultsAndDone()
    {
        // Loads without StartRound so the intro stays up. The end listener is added before the
        // first frame so no OnMiniGameRatFightEnd is missed.
        TestKit.Load("KnockerGame");
        int ends = 0;
        EventManager.Instance.AddListener<OnMiniGameRatFightEnd>(e => ends++);
        EngineHost.Step(3);
        UIController ui = UIController.Instance;
        Assert.True(ui.IntroPanel.getRewardsIntroPanel.activeSelf);
        Assert.False(ui.IntroPanel.getGoldIntroPanel.activeSelf);
        // Two seconds on the intro with no click must not start play.
        EngineHost.RunSeconds(2);
        Assert.False(GameManager.Instance.IsPlaying);

        EngineHost.Click(ui.IntroPanel.btnGoGetRewards.gameObject);
        Assert.False(ui.IntroPanel.gameObject.activeSelf);
        // Fifteen seconds in, the clock reads "15" and the fill is 0.5, which matches a 30-second
        // round.
        EngineHost.RunSeconds(15);
        Assert.Equal("15", ui.clockText.text);
        Assert.Equal(0.5f, ui.clockProgress.fillAmount, 2);
        Assert.Equal(MISSION_STATE.TRYING, GameManager.Instance.mainMission.GetState());
        Assert.Equal(0, ends);

        // The extra 0.1 second carries the round past its end: the mission fails and exactly one
        // end event is raised.
        EngineHost.RunSeconds(15.1f);
        Assert.Equal(MISSION_STATE.FAILED, GameManager.Instance.mainMission.GetState());
        Assert.Equal(1, ends);
        Assert.False(GameManager.Instance.IsPlaying);
        Assert.True(ui.WinLoseDialog.gameObject.activeSelf);
        // No taps were made, so both totals on the dialog read "0".
        Assert.Equal(("0", "0"), (ui.WinLoseDialog.zombieCountText.text, ui.WinLoseDialog.coinText.text));

        EngineHost.Click(ui.WinLoseDialog.btnDone.gameObject);
        Assert.False(ui.WinLoseDialog.gameObject.activeSelf);
        Assert.True(ui.RewardPanel.gameObject.activeSelf);
    }

    [Fact]
    public void ChosenGift_IsSavedThenPaidByMainMenu()
    {
        StartRound();
        EngineHost.RunSeconds(31);
        EngineHost.Click(UIController.Instance.WinLoseDialog.btnDone.gameObject);
        GiftBox[] boxes = UIController.Instance.RewardPanel.boxes;
        // Boxes[0] holds the money reward before the 1.5-second wait. Afterwards the test picks
        // the box by reward type, not by index.
        Assert.IsType<MoneyReward>(boxes[0].Reward);
        EngineHost.RunSeconds(1.5f);

        GiftBox chosen = boxes.Single(b => b.Reward is MoneyReward);
        GiftBox other = boxes.First(b => b != chosen);
        EngineHost.Click(chosen.btnGift.gameObject);
        // A second click on another box keeps the choice at GOLD 500 and only makes that box
        // vibrate.
        EngineHost.Click(other.btnGift.gameObject);
        Assert.Equal(REWARD_ID.GOLD, RewardManager.GetCurretRewardId());
        Assert.Equal(500, RewardManager.GetCurrentRewardValue());
        Assert.Equal("gift_open_yes", chosen.GetComponent<Animator>().Played.Last());
        Assert.Equal("gift_vibrate", other.GetComponent<Animator>().Played.Last());

        // After 2.1 seconds every unchosen box has played gift_open_no while KnockerGame is still
        // active. After 3.1 more seconds, MainMenu is active.
        EngineHost.RunSeconds(2.1f);
        Assert.All(boxes.Where(b => b != chosen), b => Assert.Equal("gift_open_no", b.GetComponent<Animator>().Played.Last()));
        Assert.Equal("KnockerGame", SceneManager.GetActiveScene().name);

        EngineHost.RunSeconds(3.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(PlayerPrefs.GetInt("LAST_HALLOWEEN_PLAY", 0) > 0);
        EngineHost.RunSeconds(0.5f);
        // Half a second in MainMenu pays the saved 500 gold and sets the reward id back to NONE.
        Assert.Equal(500, MoneySystem.Instance.GetGolds());
        Assert.Equal(REWARD_ID.NONE, RewardManager.GetCurretRewardId());
    }

    [Fact]
    public void Tap_OnlyReachesTheRisenPartAndHitsOnce()
    {
        StartRound();
        // Waits for an enemy still rising, with local y between -1.2 and -0.3. Neither a tap on it
        // nor a tap at world point (0, 4.5, 0) may score.
        Enemy rising = WaitFor(e => e.trans.localPosition.y > -1.2f && e.trans.localPosition.y < -0.3f);
        TapOn(rising.trans.position);
        TapOn(new Vector3(0, 4.5f, 0));
        Assert.Equal((0, 0), (Score.enemyNumber, Score.goldNumber));

        Enemy enemy = WaitFor(Risen);
        Vector3 at = enemy.trans.position;
        // Two taps on one spot add the enemy's points only once, because the first hit disables
        // the collider.
        TapOn(at);
        TapOn(at);
        Assert.Equal((enemy.Point.enemyNumber, enemy.Point.goldNumber), (Score.enemyNumber, Score.goldNumber));
    }

    [Fact]
    public void HostageHit_CostsAZombie_ShownAsZero_WithBothClips()
    {
        StartRound();
        // A hostage is an enemy whose Point.enemyNumber is negative.
        Enemy hostage = WaitFor(e => e.Point.enemyNumber < 0 && Risen(e));
        AudioSource audio = UnityEngine.Object.FindObjectOfType<KnockerGame.SoundManager>().GetComponent<AudioSource>();

        TapOn(hostage.trans.position);

        Assert.Equal(-1, Score.enemyNumber);
        // Both clips play: first one whose name starts with zombie_hit, then hostage_hit as the
        // last clip.
        Assert.StartsWith("zombie_hit", audio.Played[audio.Played.Count - 2].name);
        Assert.Equal("hostage_hit", audio.Played.Last().name);
        Assert.Contains("-1", ShownHudTexts());
        // The score is -1, yet both the HUD count and the end dialog show "0".
        Assert.Equal("0", UIController.Instance.enemyScoreText.text);
        EngineHost.RunSeconds(31);
        Assert.Equal("0", UIController.Instance.WinLoseDialog.zombieCountText.text);
    }

    [Fact]
    public void GoldZombieHit_RaisesEvent_AndGoldCountsUp()
    {
        StartRound();
        int dead = 0;
        EventManager.Instance.AddListener<OnMiniGameRatFightZombieDead>(e => dead++);
        // A plain zombie has an enemy bonus but no gold bonus, and hitting it raises no
        // OnMiniGameRatFightZombieDead.
        Enemy plain = WaitFor(e => e.bonusGold == 0 && e.bonusEnemy > 0 && Risen(e));
        TapOn(plain.trans.position);
        Assert.Equal(0, dead);

        Enemy gold = WaitFor(e => e.bonusGold > 0 && Risen(e));
        TapOn(gold.trans.position);
        Assert.Equal(1, dead);
        Assert.Contains("+" + gold.bonusGold, ShownHudTexts());
        EngineHost.RunSeconds(0.4f);
        int shown = int.Parse(UIController.Instance.goldScoreText.text);
        // At 0.4 seconds the gold text lies strictly between 0 and the bonus, so it counts up over
        // time. This assert needs a bonus of at least 2.
        Assert.InRange(shown, 1, gold.bonusGold - 1);
        EngineHost.RunSeconds(0.7f);
        // By 1.1 seconds after the hit the text equals the bonus, and the glow clip has played.
        Assert.Equal(gold.bonusGold.ToString(), UIController.Instance.goldScoreText.text);
        Assert.Contains("UI_gold_glow", UIController.Instance.goldUIAnimator.Played);
    }

    [Fact]
    public void NormalMode_Done_SavesTheGoldWonForMainMenu()
    {
        StartRound(GAME_MODE.NORMAL);
        Enemy gold = WaitFor(e => e.bonusGold > 0 && Risen(e));
        TapOn(gold.trans.position);
        EngineHost.RunSeconds(31);

        EngineHost.Click(UIController.Instance.WinLoseDialog.btnDone.gameObject);
        // In NORMAL mode, Done saves the gold won as a GOLD reward. MainMenu is active one frame
        // later, and half a second there pays the gold.
        Assert.Equal(REWARD_ID.GOLD, RewardManager.GetCurretRewardId());
        Assert.Equal(gold.bonusGold, RewardManager.GetCurrentRewardValue());
        EngineHost.Step(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(gold.bonusGold, MoneySystem.Instance.GetGolds());
    }

    [Fact]
    public void PauseButton_StopsTheClock()
    {
        StartRound();
        EngineHost.RunSeconds(2);
        EngineHost.Click(UIController.Instance.btnPause.gameObject);
        // The reading is taken after the click. Forty paused seconds, more than a whole round,
        // leave it unchanged, the mission still TRYING and the dialog closed.
        float played = GameManager.Instance.PlayingTime;
        EngineHost.RunSeconds(40);
        Assert.Equal(played, GameManager.Instance.PlayingTime);
        Assert.Equal(MISSION_STATE.TRYING, GameManager.Instance.mainMission.GetState());
        Assert.False(UIController.Instance.WinLoseDialog.gameObject.activeSelf);
    }
}
