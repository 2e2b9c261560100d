using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace KnockerGame
{
    /// <summary>
    /// A box holding one gift, hidden inside until it opens. It starts vibrating after its own
    /// delay; OpenGiftYes opens it as the chosen box (the gift shows, then disappears), OpenGiftNo
    /// as one not chosen (the gift stays shown).
    /// </summary>
    public class GiftBox : MonoBehaviour
    {
        public Button btnGift;
        public string vibrateAnim = "gift_vibrate";
        public string openYesAnim = "gift_open_yes";
        public string openNoAnim = "gift_open_no";

        [HideInInspector]
        public float intervalDelayVibrating;

        private Animator animator;
        private Reward reward;

        public Reward Reward
        {
            get { return reward; }
            set
            {
                reward = value;
                reward.transform.SetParent(transform, false);
                reward.transform.localPosition = Vector3.zero;
                reward.Hide();
            }
        }

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Start, not OnEnable: the panel sets the delay in its Awake.
        /// </summary>
        private IEnumerator Start()
        {
            yield return new WaitForSeconds(intervalDelayVibrating);
            PlayNormalVibrateLoop();
        }

        public void PlayNormalVibrateLoop()
        {
            StopAllCoroutines();
            animator.Play(vibrateAnim);
        }

        public void OpenGiftYes()
        {
            StopAllCoroutines();
            animator.Play(openYesAnim);
            reward.Appear(true);
        }

        public void OpenGiftNo()
        {
            StopAllCoroutines();
            animator.Play(openNoAnim);
            reward.Appear(false);
        }
    }
}
