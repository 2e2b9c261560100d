/*
 * Fills one row of a quest list from a BaseQuestInfoItem. SetQuest caches the quest, writes its
 * rewards, icon, number, title and progress, then picks the claim button's state, and Refresh
 * replays it from the cache. Each call first resets every visual it may change, so a reused row
 * never keeps another quest's state.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ListQuestItem : AddComponent.ListItemBase
{
    [SerializeField]
    private TextMeshProUGUI _title;

    [SerializeField]
    private Button _claim;

    [SerializeField]
    private TextMeshProUGUI _completed;

    [SerializeField]
    private Image _progress;

    public TextMeshProUGUI textNumber;

    public GameObject goldReward;

    public GameObject rubyReward;

    public GameObject rewardPanel;

    public Image icon;

    /// <summary>
    /// Set by SetQuest and read by Refresh, so SetQuest must have run once before Refresh is
    /// called.
    /// </summary>
    private BaseQuestInfoItem cacheQuestItem;

    public void SetQuest(BaseQuestInfoItem item)
    {
        this.cacheQuestItem = item;
        this.HandleRewardText(item.QuestRewards);
        this.SetIcon(item.iconIndex);
        // Rows are numbered from one, so Index 0 shows "1".
        this.textNumber.text = (this.Index + 1).ToString();
        this.rewardPanel.SetActive(true);
        this._claim.gameObject.SetActive(true);
        this._title.text = item.RealTitle;
        this._claim.interactable = false;
        // N0 formats with no decimals and with digit grouping, so 1500 of 3000 reads 1,500/3,000
        // in a culture that groups with commas.
        this._completed.text = item.GetCurrentProgress().ToString("N0") + "/" + item.CurrentTargetValue.ToString("N0");
        // The progress is a float, so partial progress shows; SetProgress clamps the fraction.
        this.SetProgress(item.GetCurrentProgress() / item.CurrentTargetValue);
        this._claim.GetComponentInChildren<TextMeshProUGUI>().color = Color.gray;
        // A fully rewarded quest returns early and hides the button and rewards, so the claim
        // enabling below never applies to it.
        if (item.IsRewardedAllTarget())
        {
            this._completed.text = "COMPLETED";
            this.SetProgress(1f);
            this._claim.gameObject.SetActive(false);
            this.rewardPanel.SetActive(false);
            return;
        }
        if (item.IsCompleteCurrentTarget())
        {
            this._claim.interactable = true;
            this._claim.GetComponentInChildren<TextMeshProUGUI>().color = Color.white;
        }
    }

    private void SetProgress(float value)
    {
        value = Mathf.Clamp(value, 0f, 1f);
        RectTransform progressRect = this._progress.GetComponent<RectTransform>();
        RectTransform parentRect = progressRect.parent.GetComponent<RectTransform>();
        // The bar's horizontal size becomes the parent's width times the fraction, minus 12. A
        // 300-wide parent at 0.5 gives 138.
        progressRect.sizeDelta = new Vector2(parentRect.rect.width * value - 12f, progressRect.sizeDelta.y);
    }

    private void SetIcon(int index)
    {
        this.icon.sprite = GameQuestManager.Instance.GetIcon(index);
    }

    private void HandleRewardText(QuestReward[] questRewards)
    {
        // Both rewards start hidden, so only reward types present in the array show. Other types
        // are ignored, and a repeated type keeps its last amount.
        this.goldReward.SetActive(false);
        this.rubyReward.SetActive(false);
        for (int i = 0; i < questRewards.Length; i++)
        {
            switch (questRewards[i].rewardType)
            {
                case QuestRewardType.Gold:
                    {
                        float amount = questRewards[i].amount;
                        this.goldReward.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = amount.ToString();
                        this.goldReward.SetActive(true);
                        break;
                    }
                case QuestRewardType.Ruby:
                    {
                        float amount = questRewards[i].amount;
                        this.rubyReward.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = amount.ToString();
                        this.rubyReward.SetActive(true);
                        break;
                    }
            }
        }
    }

    public override void Refresh()
    {
        this.SetQuest(this.cacheQuestItem);
    }
}
