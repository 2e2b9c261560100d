/*
 * The end-of-round panel, which shows a zombie count and a coin total and closes on its Done
 * button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace KnockerGame
{
    public class WinLoseDialog : Panel
    {
        public TextMeshProUGUI zombieCountText;
        public TextMeshProUGUI coinText;
        public Button btnDone;

        string successTitle = "SUCCESS";
        string failedTitle = "FAILED";

        protected override void OnEnable()
        {
            base.OnEnable();

            // The listener is added here and removed in OnDisable, so showing the panel again does
            // not stack duplicate click handlers.
            btnDone.onClick.AddListener(OnClickedBtnDone);
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            btnDone.onClick.RemoveListener(OnClickedBtnDone);
        }

        private void OnClickedBtnDone()
        {
            // Deactivating the object triggers OnDisable, which unhooks this handler.
            gameObject.SetActive(false);
        }

        public void SetZombieCountText(int value)
        {
            zombieCountText.text = value.ToString();
        }

        public void SetCoinText(int value)
        {
            coinText.text = value.ToString();
        }
    }

}
