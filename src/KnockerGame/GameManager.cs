using System.Collections;
using UnityEngine;

namespace KnockerGame
{
    /// <summary>
    /// Runs the round: the intro of its mode first, then the clock runs and taps hit the risen
    /// zombies until the main mission fails (its time is up). The results dialog follows; closing
    /// it saves the gold as the pending reward for the main menu (NORMAL) or opens the gift boxes
    /// (REWARD).
    /// </summary>
    public class GameManager : InstanceManager<GameManager>
    {
        [SerializeField]
        private GAME_MODE gameMode;
        public Mission mainMission;

        [Header("Touch")]
        public LayerMask enemyLayerMask;
        public float touchRadius = 0.05f;
        public GameObject bangEffectPrefab;

        [Header("Common enemy settings")]
        public float minIntervalUpdown = 1.5f;
        public float maxIntervalUpdown = 2f;

        private float playingTime;
        private bool isPlaying;
        private bool isPaused;

        public GAME_MODE GameMode
        {
            get { return gameMode; }
            set { gameMode = value; }
        }

        /// <summary>
        /// Seconds of the round played so far; a pause stops it.
        /// </summary>
        public float PlayingTime
        {
            get { return playingTime; }
        }

        public bool IsPlaying
        {
            get { return isPlaying; }
        }

        /// <summary>
        /// Waits a frame so UIController has read the main mission, then plays once the intro is
        /// closed.
        /// </summary>
        private IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            IntroPanel introPanel = UIController.Instance.ShowIntroPanel();
            yield return new WaitUntil(() => !introPanel.gameObject.activeInHierarchy);
            isPlaying = true;
        }

        private void Update()
        {
            if (!isPlaying || isPaused)
            {
                return;
            }

            playingTime += Time.deltaTime;
            UIController.Instance.SetClockSeconds(playingTime);
            if (mainMission.GetState() == MISSION_STATE.FAILED)
            {
                EndRound();
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                HitAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }

        public void Pause(bool pause)
        {
            isPaused = pause;
            Time.timeScale = pause ? 0f : 1f;
        }

        /// <summary>
        /// Hits the first zombie under the tap whose visible part, above its hole, was touched.
        /// </summary>
        private void HitAt(Vector3 worldPos)
        {
            worldPos.z = 0f;
            RaycastHit2D[] hits = Physics2D.CircleCastAll(worldPos, touchRadius, Vector2.zero, 0, enemyLayerMask.value);
            foreach (RaycastHit2D hit in hits)
            {
                Enemy enemy = hit.collider.GetComponentInParent<Enemy>();
                if (enemy != null && enemy.IsTouchedInMask(worldPos))
                {
                    enemy.Hit();
                    return;
                }
            }
        }

        /// <summary>
        /// Enemy.OnHit of every spawned zombie: its Point is scored, with a sound (the hostage one
        /// for a negative enemy count), pop-up texts, a bang, and its rewards kept.
        /// </summary>
        public void HandleEnemyHit(Enemy enemy)
        {
            Point point = enemy.Point;
            Vector3 position = enemy.trans.position;
            ScoreManager.Instance.AddPoint(point);

            if (point.enemyNumber < 0)
            {
                SoundManager.Instance.PlayHostageHitSound();
            }
            else
            {
                SoundManager.Instance.PlayZombieHitSound();
            }

            HUDManager.Instance.ShowHudLivesText(point.enemyNumber.ToString("+0;-0"), position);
            if (point.goldNumber > 0)
            {
                HUDManager.Instance.ShowHudGoldText("+" + point.goldNumber, position);
            }

            GameObject bang = SpawnerManager.Instance.Instantiate(bangEffectPrefab);
            bang.transform.position = position + bang.GetComponent<BangTextEffect>().bangEffectOffset;

            if (enemy.rewards.Count > 0)
            {
                RewardManager.Instance.Reward(enemy.rewards);
            }
        }

        /// <summary>
        /// The shared rise and sink timing, unless the enemy overrides it.
        /// </summary>
        public void ApplyCommonSettings(Enemy enemy)
        {
            if (!useCommonSettings || enemy.overridenCommonSettings)
            {
                return;
            }
            enemy.minIntervalUpdown = minIntervalUpdown;
            enemy.maxIntervalUpdown = maxIntervalUpdown;
        }

        private void EndRound()
        {
            isPlaying = false;
            EventManager.Instance.TriggerEvent(new OnMiniGameRatFightEnd());

            Point point = ScoreManager.Instance.Point;
            WinLoseDialog dialog = UIController.Instance.ShowWinLoseDialog();
            dialog.SetZombieCountText(Mathf.Max(point.enemyNumber, 0));
            dialog.SetCoinText(point.goldNumber);
            dialog.OnBecameInvisible = HandleWinLoseDialogClosed;
        }

        private void HandleWinLoseDialogClosed()
        {
            UIController.Instance.WinLoseDialog.OnBecameInvisible = null;
            if (gameMode == GAME_MODE.REWARD)
            {
                UIController.Instance.ShowRewardPanel();
                return;
            }

            // The main menu pays the gold on load, as it pays a gift.
            RewardManager.SetRewardKey(REWARD_ID.GOLD);
            RewardManager.SetRewardValue(ScoreManager.Instance.Point.goldNumber);
            SceneLoader.Load("MainMenu");
        }
    }
}
