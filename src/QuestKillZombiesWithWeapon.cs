/*
 * Counts enemy deaths where the last damage came from one chosen weapon, toward the current quest
 * target. Init registers the death and gameplay-ending listeners, and registers them again
 * whenever the event manager reloads. Each counted kill adds one. Progress is saved when the
 * target is first reached and when gameplay ends, and only while the quest manager allows
 * progress.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using UnityEngine;

[Serializable]
[DataContract]
public class QuestKillZombiesWithWeapon : BaseQuestInfoItem
{
    [Header("QuestKillZombiesWithWeapon")]
    [DataMember]
    public DamageableWeapon damageableWeapon;

    public override string RealTitle
    {
        get
        {
            string result = title;
            try
            {
                // {0} is the target and {1} is the weapon name with underscores replaced by
                // spaces. If formatting fails, the error is logged and the unformatted title is
                // kept.
                result = string.Format(title, questTargetDatas[CurrentTargetIndex].target, Regex.Replace(damageableWeapon.ToString(), "_", " "));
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
        EventManager.Instance.AddListener<OnEnemyDead>(OnZombieDead);
        EventManager.Instance.AddListener<OnGamePlayEnding>(OnGamePlayEnding);
    }

    private void OnZombieDead(OnEnemyDead eventParams)
    {
        if (!GameQuestManager.Instance.IsCanCalculateProgress())
        {
            return;
        }

        DamageableWeapon deadZomebieWeapon = eventParams.deadInfomation.lastDamagedWeapon;
        // Only the weapon that dealt the last damage matters; earlier hits from other weapons are
        // ignored.
        if (deadZomebieWeapon != this.damageableWeapon)
        {
            return;
        }

        // After completion, kills keep adding to progress without saving or notifying here. The
        // gameplay-ending handler stores them later.
        if (IsCompletedCurrentTarget)
        {
            CurrentProgress++;
        }
        else
        {
            CurrentProgress++;
            if (CurrentProgress >= CurrentTargetValue)
            {
                // The save happens first, so reaching the target is stored before the notification
                // is shown.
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
        if (!GameQuestManager.Instance.IsCanCalculateProgress())
        {
            return;
        }
        SaveQuestItemData();
    }

    protected override string GetQuestDataSaveKey()
    {
        // The weapon name in the key gives each weapon's quest its own saved progress.
        return string.Format("{0}_{1}_SAVE", GetType().ToString(), damageableWeapon.ToString());
    }
}
