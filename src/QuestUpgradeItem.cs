/*
 * Completes when a chosen item reaches a target upgrade level. The progress read comes from the
 * item's stored level under a per-type key, not from quest data. Init copies that level into the
 * quest save data and saves it. If the target is already met, it marks the quest complete for this
 * run and registers no listeners. Otherwise, each successful upgrade of the matching item type is
 * checked against the target. The runtime flag blocks repeat completions until the target data is
 * refreshed.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
[DataContract]
public class QuestUpgradeItem : BaseQuestInfoItem
{
    [Header("QuestUpgradeItem")]
    [DataMember]
    public ITEM_TYPE itemType;

    public override string RealTitle
    {
        get
        {
            string result = title;
            try
            {
                // Only the target is placed into {0}; on failure the error is logged and the raw
                // title returned.
                result = string.Format(title, questTargetDatas[CurrentTargetIndex].target);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return result;
        }
    }

    /// <summary>
    /// Set once the target is reached in this run, so later upgrade events are ignored. It is
    /// cleared by RefreshCurrentTargetData.
    /// </summary>
    protected bool _isCompleteOnRuntime;

    protected override float CurrentProgress
    {
        // The getter always reads the stored item level. Assigning a value does not change what is
        // read back, because the setter writes only to the quest save data.
        get
        {
            return PlayerPrefsManager.GetInt(GetSavedKeyByType(), 0);
        }
        set
        {
            _questItemSaveData.CurrentProgressValue = value;
        }
    }

    public override void Init()
    {
        base.Init();
        // Mirrors the current level into save data so the saved quest progress matches the item
        // level.
        CurrentProgress = PlayerPrefsManager.GetInt(GetSavedKeyByType(), 0);
        SaveQuestItemData();

        // If the level already meets the target, no listeners are registered, so upgrade events
        // are never received for this quest in this run.
        if (IsCompletedCurrentTarget)
        {
            _isCompleteOnRuntime = true;
        }
        else
        {
            RegisterListeners();
            EventManager.Instance.OnEventManagerReloaded += OnEventManagerReloaded;
        }
    }

    private void OnEventManagerReloaded()
    {
        RegisterListeners();
    }

    protected void RegisterListeners()
    {
        EventManager.Instance.AddListener<OnUpgradeSuccess>(OnUpgradeSuccess);
    }

    protected void OnUpgradeSuccess(OnUpgradeSuccess eventParams)
    {
        if (_isCompleteOnRuntime)
        {
            return;
        }

        BaseInfor itemInfor = eventParams.baseInfor;

        // Upgrade events also carry non-item info, so those are skipped.
        if (!(itemInfor is BaseItemInfor))
        {
            return;
        }

        BaseItemInfor baseItemInfor = (BaseItemInfor)itemInfor;

        if (baseItemInfor.type != itemType)
        {
            return;
        }

        // The level from the event is compared directly, so one upgrade that reaches or passes the
        // target completes the quest. Lower levels are not recorded here.
        if (eventParams.currentLevel >= CurrentTargetValue)
        {
            CurrentProgress = eventParams.currentLevel;

            HandleReachedTargetValue();
            _isCompleteOnRuntime = true;
        }
    }

    private void HandleReachedTargetValue()
    {
        GameQuestManager.Instance.ShowQuestNotification(iconIndex, RealTitle);
        TalvoNia.Log(string.Format("QUEST : {0} - COMPLETED", RealTitle));

        // Saving runs after the notification and after the progress was assigned, so the stored
        // value is the reached level.
        SaveQuestItemData();
    }

    protected string GetSavedKeyByType()
    {
        // Three grenade types use their named level keys. Any other type falls back to its name
        // plus "ITEM_LEVEL_KEY" with no separator.
        switch (itemType)
        {
            case ITEM_TYPE.NORMAL_GRENADE:
                return ItemLevelSaveKey.NOR_GRE_LEVEL.ToString();
            case ITEM_TYPE.ICE_GRENADE:
                return ItemLevelSaveKey.ICE_GRE_LEVEL.ToString();
            case ITEM_TYPE.FIRE_GRENADE:
                return ItemLevelSaveKey.FIRE_GRE_LEVEL.ToString();
            default:
                return itemType + "ITEM_LEVEL_KEY";
        }
    }

    protected override string GetQuestDataSaveKey()
    {
        return string.Format("{0}_{1}_SAVE", GetType().ToString(), itemType.ToString());
    }

    protected override void RefreshCurrentTargetData()
    {
        base.RefreshCurrentTargetData();
        // Clearing the flag lets a new target be completed, but only if the upgrade listener was
        // registered in Init.
        _isCompleteOnRuntime = false;
    }
}
