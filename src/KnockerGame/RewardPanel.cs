/*
 * Runs the gift-box pick. Awake fills each GiftBox with a randomly chosen gift prefab and a random
 * vibration delay, then wires its button. Clicking a box opens it, makes it the current reward and
 * disables every button. When the chosen gift's disappearing finishes, the other boxes open as not
 * chosen; after a delay the panel closes, stores the play time and loads the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace KnockerGame
{
    public class RewardPanel : Panel
    {
        [HideInInspector]
        public GameObject[] giftPrefabs;
        public GiftBox[] boxes;
        public Vector2 intervalDelayVibrating;
        public float intervalDelayPanelDisappear = 3f;

        protected void Awake()
        {
            giftPrefabs = RewardManager.Instance.giftPrefabs;
            if (boxes == null || boxes.Length == 0)
            {
                boxes = GetComponentsInChildren<GiftBox>();
            }

            // This yields one prefab index per box, with 0 forced on the first draw. If there are
            // more boxes than prefabs, the pool is refilled from indexes already drawn, so indexes
            // repeat.
            var indexs = RandomUtilities.GetIndexList(boxes.Length, giftPrefabs.Length, 0);
            foreach (var item in indexs)
            {
                Debug.Log("index: " + item);
            }

            for (int i = 0; i < boxes.Length; i++)
            {
                var reward = SpawnerManager.Instance.Instantiate(giftPrefabs[indexs[i]]);
                boxes[i].Reward = reward.GetComponent<Reward>();
                // Float Random.Range includes both ends, so each box gets a delay from x to y.
                boxes[i].intervalDelayVibrating = Random.Range(intervalDelayVibrating.x, intervalDelayVibrating.y);

                // The button is a fresh local in each pass, so each lambda captures its own box's
                // button.
                Button button = boxes[i].btnGift;
                button.onClick.AddListener(() =>
                {
                    HandleBtnGift(button);
                });
            }
        }

        void HandleBtnGift(Button button)
        {

            foreach (var item in boxes)
            {
                if (item.btnGift != button)
                {
                    item.PlayNormalVibrateLoop();
                }
                else
                {
                    item.OpenGiftYes();
                    // Only the clicked box subscribes, so the follow-up step runs for the chosen
                    // gift alone.
                    item.Reward.OnDisappearingFinished += OnSelectedGiftDisappearingFinished;
                    RewardManager.Instance.CurrentReward = item.Reward;
                }
                // Every button is disabled after the first click, so a second pick can't start.
                item.btnGift.enabled = false;
            }
        }

        void OnSelectedGiftDisappearingFinished(Reward reward)
        {
            StartCoroutine(_OnSelectedGiftDisappearingFinished(reward));
        }

        IEnumerator _OnSelectedGiftDisappearingFinished(Reward reward)
        {
            foreach (var item in boxes)
            {
                if (item.Reward != reward)
                {
                    item.OpenGiftNo();
                }
            }

            yield return new WaitForSeconds(intervalDelayPanelDisappear);
            Finish();
        }

        void Finish()
        {
            gameObject.SetActive(false);
            PlayerPrefsManager.SetLastHalloweenPlay(TimeUtilities.GetTotalSeconds2017());
            SceneLoader.Load("MainMenu", true);
        }

        IEnumerator ShowOtherGift(GiftBox box)
        {
            box.PlayNormalVibrateLoop();
            Debug.Log("Play normal vibrate anim");
            yield return new WaitForSeconds(1f);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            foreach (var item in boxes)
            {
                var btn = item.GetComponentInChildren<Button>();
                if (btn != null)
                {
                    btn.onClick = null;
                }
            }
        }
    }
}
