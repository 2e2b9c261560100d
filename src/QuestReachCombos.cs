/*
 * Counts combo-change events toward the current quest target, adding one for each event whatever
 * the combo value. Listeners are registered at Init and again after each event manager reload.
 * Progress is saved when the target is first reached and whenever gameplay ends.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
[DataContract]
public class QuestReachCombos : BaseQuestInfoItem
{
    public override string RealTitle
    {
        get
        {
            string result = title;
            try
            {
                // Only the target fills the title's {0}. If formatting fails, the error is logged
                // and the raw title is used.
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
        EventManager.Instance.AddListener<OnComboChange>(OnComboChange);
        EventManager.Instance.AddListener<OnGamePlayEnding>(OnGamePlayEnding);
    }

    private void OnComboChange(OnComboChange eventParams)
    {
        if (!GameQuestManager.Instance.IsCanCalculateProgress())
        {
            return;
        }

        // Once the target is complete, further events still count but are saved only at gameplay
        // end.
        if (IsCompletedCurrentTarget)
        {
            CurrentProgress++;
        }
        else
        {
            CurrentProgress++;
            if (CurrentProgress >= CurrentTargetValue)
            {
                // Saving before the notification stores completion first.
                SaveQuestItemData();
                HandleReachedTargetValue();
            }
        }
    }

    private void HandleReachedTargetValue()
    {
        GameQuestManager.Instance.ShowQuestNotification(iconIndex, RealTitle);
        TalvoNia.Log(string.Format("QUEST : {0} - COMPLETED", RealTitle));
    }

    private void OnGamePlayEnding(OnGamePlayEnding eventParams)
    {
        // Unlike the combo handler, this saves without checking whether progress may be
        // calculated.
        SaveQuestItemData();
    }
}
