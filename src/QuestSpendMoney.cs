/*
 * Adds up spending of one currency, gold or ruby, toward the current quest target. It listens to
 * both currency-change events, and the currency is filtered in a shared handler. Listeners are
 * registered again after each event manager reload. Progress is saved on every counted change, not
 * only when the target is reached.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
[DataContract]
public class QuestSpendMoney : BaseQuestInfoItem
{
    [DataMember]
    [Header("QuestSpendMoney")]
    public MoneyType moneyType;

    public override string RealTitle
    {
        get
        {
            string result = title;
            try
            {
                // The target is formatted with "N0", giving group separators and no decimals by
                // the current culture, for example 10000 as "10,000". {1} is the currency name.
                result = string.Format(title, questTargetDatas[CurrentTargetIndex].target.ToString("N0"), moneyType.ToString());
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return result;
        }
    }

    public override void Init()
    {
        base.Init();
        RegisterListeners();
        EventManager.Instance.OnEventManagerReloaded += OnEventManagerReloaded;
    }

    private void OnEventManagerReloaded()
    {
        RegisterListeners();
    }

    private void RegisterListeners()
    {
        EventManager.Instance.AddListener<OnGoldChange>(OnGoldChange);
        EventManager.Instance.AddListener<OnRubyChange>(OnRubyChange);
    }

    private void OnGoldChange(OnGoldChange eventParams)
    {
        HandleOnMoneyChange(MoneyType.Gold, eventParams.changeAmounts);
    }

    private void OnRubyChange(OnRubyChange eventParams)
    {
        HandleOnMoneyChange(MoneyType.Ruby, eventParams.changeAmounts);
    }

    private void HandleOnMoneyChange(MoneyType type, int changeAmounts)
    {
        if (moneyType != type)
        {
            return;
        }

        // Gains are ignored and only decreases count as spending. A zero change passes through,
        // adds nothing, and still saves.
        if (changeAmounts > 0)
        {
            return;
        }

        // The amount spent is turned positive, so a change of -250 adds 250 to progress.
        changeAmounts = Mathf.Abs(changeAmounts);

        if (IsCompletedCurrentTarget)
        {
            CurrentProgress += changeAmounts;
            SaveQuestItemData();
        }
        else
        {
            CurrentProgress += changeAmounts;
            SaveQuestItemData();

            // Notifies every time a spend leaves progress at or above the target while the quest
            // is not yet marked complete.
            if (CurrentProgress >= CurrentTargetValue)
            {
                HandleReachedTargetValue();
            }
        }
    }

    private void HandleReachedTargetValue()
    {
        GameQuestManager.Instance.ShowQuestNotification(iconIndex, RealTitle);
        TalvoNia.Log(string.Format("QUEST : {0} - COMPLETED", RealTitle));
    }

    protected override string GetQuestDataSaveKey()
    {
        return string.Format("{0}_{1}_SAVE", GetType().ToString(), moneyType.ToString());
    }
}
