using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// A quest with a list of rising targets. Progress counts on across targets; claiming a reached
/// target pays its rewards and moves to the next one, and after the last one the quest stays on
/// it, marked as all rewarded. Subclasses count their event, save and announce on reaching the
/// target; the state is saved under GetQuestDataSaveKey.
/// </summary>
[Serializable]
[DataContract]
public class BaseQuestInfoItem
{
    [DataMember]
    public string title;
    [DataMember]
    public int iconIndex;
    [DataMember]
    public List<QuestTargetData> questTargetDatas = new List<QuestTargetData>();

    protected QuestItemSaveData _questItemSaveData = new QuestItemSaveData();
    protected QuestTargetData currentTargetData;

    /// <summary>
    /// The title with its placeholders filled; subclasses format it.
    /// </summary>
    public virtual string RealTitle
    {
        get { return title; }
    }

    protected virtual float CurrentProgress
    {
        get { return _questItemSaveData.CurrentProgressValue; }
        set { _questItemSaveData.CurrentProgressValue = value; }
    }

    public int CurrentTargetIndex
    {
        get { return _questItemSaveData.CurrentTargetIndex; }
    }

    public int CurrentTargetValue
    {
        get { return currentTargetData.target; }
    }

    public QuestReward[] QuestRewards
    {
        get { return currentTargetData.rewards; }
    }

    protected bool IsCompletedCurrentTarget
    {
        get { return CurrentProgress >= CurrentTargetValue; }
    }

    public float GetCurrentProgress()
    {
        return CurrentProgress;
    }

    public bool IsCompleteCurrentTarget()
    {
        return IsCompletedCurrentTarget;
    }

    public bool IsRewardedAllTarget()
    {
        return _questItemSaveData.IsRewardedAllTarget;
    }

    /// <summary>
    /// Loads the saved state; subclasses then register their listeners.
    /// </summary>
    public virtual void Init()
    {
        LoadQuestItemData();
        RefreshCurrentTargetData();
    }

    /// <summary>
    /// Pays the current target's rewards through MoneySystem and moves to the next target. Does
    /// nothing before the target is reached or once every target is claimed.
    /// </summary>
    public void ClaimReward()
    {
        if (IsRewardedAllTarget() || !IsCompletedCurrentTarget)
        {
            return;
        }

        foreach (QuestReward reward in QuestRewards)
        {
            switch (reward.rewardType)
            {
                case QuestRewardType.Gold:
                    MoneySystem.Instance.AddGolds(reward.amount);
                    break;
                case QuestRewardType.Ruby:
                    MoneySystem.Instance.AddRubys(reward.amount);
                    break;
            }
        }

        if (CurrentTargetIndex >= questTargetDatas.Count - 1)
        {
            _questItemSaveData.IsRewardedAllTarget = true;
        }
        else
        {
            _questItemSaveData.CurrentTargetIndex++;
            RefreshCurrentTargetData();
        }
        SaveQuestItemData();
    }

    protected virtual void RefreshCurrentTargetData()
    {
        currentTargetData = questTargetDatas[CurrentTargetIndex];
    }

    protected void SaveQuestItemData()
    {
        _questItemSaveData.Save(GetQuestDataSaveKey());
    }

    protected void LoadQuestItemData()
    {
        _questItemSaveData = QuestItemSaveData.Load(GetQuestDataSaveKey());
    }

    /// <summary>
    /// One slot per quest class; subclasses add what they count.
    /// </summary>
    protected virtual string GetQuestDataSaveKey()
    {
        return string.Format("{0}_SAVE", GetType().ToString());
    }
}
