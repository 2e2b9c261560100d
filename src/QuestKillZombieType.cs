/*
 * Tracks kills of one enemy type toward the current quest target. Listeners are registered in Init
 * and again whenever the event manager reloads, so the quest keeps receiving enemy-death and
 * gameplay-ending events. Kills count only when the quest manager allows progress. Progress is
 * saved when the target is first reached, and again when gameplay ends.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using UnityEngine;

[Serializable]
[DataContract]
public class QuestKillZombieType : BaseQuestInfoItem
{
    [Header("QuestKillZombieType")]
    [DataMember]
    public EnemyType enemyType;

    public override string RealTitle
    {
        get
        {
            string result = title;
            try
            {
                // Title placeholders: {0} is the current target and {1} is the enemy type name
                // with underscores turned into spaces, so a value named A_B shows as "A B". If
                // formatting throws, the error is logged and the raw title is returned.
                result = string.Format(title, questTargetDatas[CurrentTargetIndex].target, Regex.Replace(enemyType.ToString(), "_", " "));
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
        // Re-registering on reload restores the listeners after the event manager is reset.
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

        EnemyType deadZomebieType = eventParams.deadInfomation.enemyType;
        if (this.enemyType != deadZomebieType)
        {
            return;
        }

        // Once the target is met, extra kills still raise progress, but they are not saved until
        // gameplay ends.
        if (IsCompletedCurrentTarget)
        {
            CurrentProgress++;
        }
        else
        {
            CurrentProgress++;
            if (CurrentProgress >= CurrentTargetValue)
            {
                // The save runs before the notification, so progress is stored even if the
                // notification step fails.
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
        // Including the enemy type keeps the saves separate for two quests of this class that
        // track different enemies.
        return string.Format("{0}_{1}_SAVE", GetType().ToString(), enemyType.ToString());
    }
}
