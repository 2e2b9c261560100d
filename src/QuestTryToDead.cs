/*
 * Counts player deaths toward the current quest target, one per death event. It registers the
 * death listener at Init and again after each event manager reload. It does not check whether the
 * quest manager allows progress.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
[DataContract]
public class QuestTryToDead : BaseQuestInfoItem
{
    public override string RealTitle
    {
        get
        {
            string result = title;
            try
            {
                // {0} becomes the current target. A format error is logged and the raw title is
                // kept.
                result = string.Format(title, questTargetDatas[CurrentTargetIndex].target);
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
        EventManager.Instance.AddListener<OnPlayerDead>(OnPlayerDead);
    }

    private void OnPlayerDead(OnPlayerDead eventParams)
    {
        // After completion, deaths still count but are not saved, because this class has no other
        // save point.
        if (IsCompletedCurrentTarget)
        {
            CurrentProgress++;
        }
        else
        {
            CurrentProgress++;
            // Saved on every death before the target check, so partial progress persists.
            SaveQuestItemData();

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
}
