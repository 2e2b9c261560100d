/*
 * An intro Panel that shows the sub-panel for the current game mode, gold for NORMAL and rewards
 * for REWARD, and hides itself when either button is clicked. Listeners are added on enable and
 * removed on disable, so repeated showings don't stack handlers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace KnockerGame
{
    public class IntroPanel : Panel
    {
        public Button btnGoGetGold;
        public Button btnGoGetRewards;
        public GameObject getGoldIntroPanel;
        public GameObject getRewardsIntroPanel;

        protected override void OnEnable()
        {
            base.OnEnable();
            btnGoGetGold.onClick.AddListener(HandleBtnOK);
            btnGoGetRewards.onClick.AddListener(HandleBtnOK);

            // Both sub-panels are hidden first so that only the mode's panel is on; any other mode
            // leaves both hidden.
            getGoldIntroPanel.SetActive(false);
            getRewardsIntroPanel.SetActive(false);
            switch (GameManager.Instance.GameMode)
            {
                case GAME_MODE.NORMAL:
                    getGoldIntroPanel.SetActive(true);
                    break;
                case GAME_MODE.REWARD:
                    getRewardsIntroPanel.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            btnGoGetGold.onClick.RemoveListener(HandleBtnOK);
            btnGoGetRewards.onClick.RemoveListener(HandleBtnOK);
        }

        void HandleBtnOK()
        {
            gameObject.SetActive(false);
        }
    }
}
