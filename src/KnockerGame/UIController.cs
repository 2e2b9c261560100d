/*
 * Drives the in-game HUD: the enemy and gold counters, the countdown clock and the pause button.
 * It also shows the win/lose dialog, intro panel and reward panel on request. Start resets the
 * counters, subscribes to ScoreManager point changes and takes the main mission's required time as
 * the clock's length. Gold changes count up with a DOTween tween, while enemy changes only set the
 * text and play a glow.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


namespace KnockerGame
{
    public class UIController : InstanceManager<UIController>
    {
        public TMPro.TextMeshProUGUI enemyScoreText;
        public TMPro.TextMeshProUGUI goldScoreText;
        public TMPro.TextMeshProUGUI clockText;
        public Animator goldUIAnimator;
        public Animator enemyUIAnimator;
        public WinLoseDialog _winLoseDialog;
        public WinLoseDialog WinLoseDialog { get { return _winLoseDialog; } set { _winLoseDialog = value; } } 
        public Image clockProgress;
        public Button btnPause;
        public IntroPanel introPanel;
        public IntroPanel IntroPanel { get { return introPanel; } set { introPanel = value; } }
        public RewardPanel rewardPanel;
        public RewardPanel RewardPanel { get { return rewardPanel; } set { rewardPanel = value; } }

        float maxSeconds;
        int tempCoints = 0;
        Tween goldTween;
        Coroutine goldCoroutine;

        IEnumerator Start()
        {
            // Everything below runs at the end of the first frame, after the Start methods of the
            // other objects in that frame.
            yield return new WaitForEndOfFrame();
            SetEnemyScoreText(0);
            SetGoldScoreText(0);
            if (ScoreManager.Instance != null)
            {
                ScoreManager.Instance.OnPointChanged += OnPointChanged;
            }

            // maxSeconds stays 0 if the mission requires no time, and SetClockSeconds then leaves
            // the clock untouched.
            maxSeconds = GameManager.Instance.mainMission.requiredTime;
            SetClockSeconds(0f);


            if (WinLoseDialog.gameObject.activeInHierarchy)
            {
                WinLoseDialog.gameObject.SetActive(false);
            }

            btnPause.onClick.AddListener(() => 
            {
                GameManager.Instance.Pause(true);
            });
        }

        
        void OnPointChanged(Point p)
        {
            SetEnemyScoreText(Mathf.Max(p.enemyNumber, 0));
            SetGoldScoreText(p.goldNumber);
        }

        public void SetEnemyScoreText(int value)
        {
            enemyScoreText.text = value.ToString("N0");
            // A zero value sets the text without the glow, which also covers the reset in Start.
            if (value == 0)
            { 
                return;
            }
            enemyUIAnimator.Play("UI_enemy_glow");
        }

        public void SetGoldScoreText(int value)
        {
            // Counts up from the last displayed gold value. A change that arrives mid-tween
            // therefore continues from what is on screen, in place of the running count.
            if (goldCoroutine != null) StopCoroutine(goldCoroutine);
            goldCoroutine = StartCoroutine(IncreaseGold(tempCoints, value, 1f));
            if (value == 0)
            { 
                return;
            }
            goldUIAnimator.Play("UI_gold_glow");
        }

        IEnumerator IncreaseGold(int oldValue, int value, float duration)
        {
            DOTween.defaultAutoKill = true;
            int val = oldValue;
            if (goldTween != null) goldTween.Kill();
            goldTween = DOTween.To(() => val, x => val = x, value, duration).OnUpdate(() =>
            {
                // tempCoints follows the displayed value, which is the value the next
                // SetGoldScoreText counts from.
                tempCoints = val;
                goldScoreText.text = val.ToString("N0");
            }).OnComplete(() =>
            {
                goldScoreText.text = value.ToString("N0");
            });
            // After the tween's duration the gold animator goes back to Default, ending the glow.
            // A coroutine stopped by a newer call skips this, so the newer call's glow stays.
            yield return new WaitForSeconds(duration);
            goldUIAnimator.Play("Default");
        }

        public void SetClockSeconds(float value)
        {
            if (maxSeconds <= 0f)
            { 
                return;
            }
            // rate is the remaining share of time, clamped at 0. The label shows the whole seconds
            // left and is not clamped, so it can go below zero.
            float rate = Mathf.Max((maxSeconds - value) / maxSeconds, 0f);
            clockText.text = ((int)(maxSeconds - value)).ToString();

            // Rate 1 maps to 1 - 1/7 + 0.5/7 = 13/14 ≈ 0.929 and rate 0 maps to 0.5/7 ≈ 0.071. For
            // example, maxSeconds 60 and value 30 give rate 0.5 and fill (6/7)(0.5) + 1/14 = 0.5.
            clockProgress.fillAmount = (1f - (1f / 7f)) * rate + (0.5f / 7f);
        }

        Color GetColorFromRate(Color color1, Color color2, float rate)
        {
            return Color.Lerp(color1, color2, rate);
        }

        /// <summary>
        /// Each Show method activates its panel if needed and returns the component; activating
        /// runs the panel's OnEnable, such as IntroPanel's mode switch.
        /// </summary>
        public WinLoseDialog ShowWinLoseDialog()
        {
            if (!WinLoseDialog.gameObject.activeInHierarchy)
            {
                WinLoseDialog.gameObject.SetActive(true);
            }
            return WinLoseDialog.GetComponent<WinLoseDialog>();
        }

        public IntroPanel ShowIntroPanel()
        {
            if (!IntroPanel.gameObject.activeInHierarchy)
            {
                IntroPanel.gameObject.SetActive(true);
            }
            return IntroPanel.GetComponent<IntroPanel>();
        }

        public RewardPanel ShowRewardPanel()
        {
            if (!RewardPanel.gameObject.activeInHierarchy)
            {
                RewardPanel.gameObject.SetActive(true);
            }
            return RewardPanel.GetComponent<RewardPanel>();
        }
    }
}
