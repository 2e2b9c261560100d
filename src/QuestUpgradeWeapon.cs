/*
 * Completes when a chosen weapon reaches a target upgrade level. Progress is read from that
 * weapon's stored level through a per-weapon key, while writes go only into quest save data. Init
 * syncs the stored level into the save data and saves it. If the target is already met, it marks
 * the quest complete and registers no listeners. Otherwise it waits for upgrade events on the
 * matching weapon type. A runtime flag stops repeat completion within a run until the target data
 * refreshes.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
[DataContract]
public class QuestUpgradeWeapon : BaseQuestInfoItem
{
    [Header("UpgradeWeaponQuestItem")]
    [DataMember]
    public WEAPON_TYPE weaponType;

    public override string RealTitle
    {
        get
        {
            string result = title;
            try
            {
                // {0} receives the current target; a formatting error is logged and the raw title
                // is returned.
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
    /// True once completion has been handled in this run; RefreshCurrentTargetData resets it so a
    /// new target can be tracked.
    /// </summary>
    protected bool _isCompleteOnRuntime;

    protected override float CurrentProgress
    {
        // Because the getter reads the weapon level, assigning CurrentProgress never changes what
        // it returns; it only updates save data.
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
        // Copies the weapon's current level into save data before the completion check, so the
        // quest save matches the level even if no upgrade happens later.
        CurrentProgress = PlayerPrefsManager.GetInt(GetSavedKeyByType(), 0);
        SaveQuestItemData();

        // With the target already met, the listener is skipped, so this quest reacts to no
        // upgrades in this run.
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

        BaseInfor weaponInfor = eventParams.baseInfor;

        // Upgrade events also cover non-weapon info, which is skipped by this type check.
        if (!(weaponInfor is BaseWeaponInfor))
        {
            return;
        }

        BaseWeaponInfor baseWeaponInfor = (BaseWeaponInfor)weaponInfor;

        if (baseWeaponInfor.type != weaponType)
        {
            return;
        }

        // The reached level is compared with the target directly. For example, with a target of 5,
        // an upgrade to level 5 or 6 completes the quest, while level 4 is ignored and not stored.
        if (eventParams.currentLevel >= CurrentTargetValue)
        {
            // The reached level is written into save data before HandleReachedTargetValue saves
            // it.
            CurrentProgress = eventParams.currentLevel;

            HandleReachedTargetValue();
            _isCompleteOnRuntime = true;
        }
    }

    private void HandleReachedTargetValue()
    {
        GameQuestManager.Instance.ShowQuestNotification(iconIndex, RealTitle);
        TalvoNia.Log(string.Format("QUEST : {0} - COMPLETED", RealTitle));

        // Saving is deferred until after the notification, so the stored progress already holds
        // the reached level.
        SaveQuestItemData();
    }

    protected string GetSavedKeyByType()
    {
        // Maps each listed weapon to its level key name as written in that enum. Unlisted weapons
        // fall back to the weapon name joined directly to "GUN_LEVEL_KEY".
        switch (weaponType)
        {
            case WEAPON_TYPE.M4A1:
                return WeaponLevelSaveKey.M4A1_LEVEL.ToString();
            case WEAPON_TYPE.AK47:
                return WeaponLevelSaveKey.AK47_LEVEL.ToString();
            case WEAPON_TYPE.MINIGUN:
                return WeaponLevelSaveKey.MINIGUN_LEVEL.ToString();
            case WEAPON_TYPE.SHOTGUN:
                return WeaponLevelSaveKey.SHOTGUN_LEVEL.ToString();
            case WEAPON_TYPE.ROCKET:
                return WeaponLevelSaveKey.ROCKET_LEVEL.ToString();
            case WEAPON_TYPE.CHAINSAW:
                return WeaponLevelSaveKey.CHAINSAW_LEVEL.ToString();
            case WEAPON_TYPE.BLADE:
                return WeaponLevelSaveKey.BLAKE_KEY.ToString();
            case WEAPON_TYPE.FLAME:
                return WeaponLevelSaveKey.FLAME_LEVEL.ToString();
            default:
                return weaponType + "GUN_LEVEL_KEY";
        }
    }

    protected override string GetQuestDataSaveKey()
    {
        // The weapon type in the key gives each weapon's upgrade quest a separate quest save.
        return string.Format("{0}_{1}_SAVE", GetType().ToString(), weaponType.ToString());
    }

    protected override void RefreshCurrentTargetData()
    {
        base.RefreshCurrentTargetData();
        _isCompleteOnRuntime = false;
    }
}
