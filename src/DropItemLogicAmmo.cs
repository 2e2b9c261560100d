/*
 * Queues an ammo item to drop once the player's reserve ammo falls to a set fraction of what it
 * was when the wave's show-up ended. The reserve is counted over all active guns except the M4A1.
 * After queuing one item the logic goes inactive until the player picks up the drop, which
 * recounts the ammo and moves on to the next item, or until a revive. Items drop in list order,
 * one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
[DataContract]
public class DropItemLogicAmmo : DropItemLogicBase {

    [Header("DropItemLogicAmmo")]
    [DataMember]
    public float _ammoPercentToDrop = 0.5f;

    [DataMember]
    public List<ItemDropInformation> _informations;

    private int maxBackPackAmmo;
    private int currentBackPackAmmo;

    int ItemLeftCount {
        get {
            return _informations.Count;
        }
    }

    public override void Init()
    {
        base.Init();
        HandleInitLogic();
    }

    void HandleInitLogic() {
        DebugTestAmmoItems();
    }

    void DebugTestAmmoItems () {
    }

    protected override void RegisterListener()
    {
        base.RegisterListener();

        EventManager.Instance.AddListener<Event_WeaponReloaded>(OnWeaponReloaded);
        EventManager.Instance.AddListener<OnPlayerReceiveAmmoDrop>(OnPlayerReceiveAmmoDropSuccess);
        EventManager.Instance.AddListener<OnShowUpReadyEnd>(HandleOnShowUpReadyEnd);
    }

    /// <summary>
    /// Counts down by one per reload of a non-M4A1 weapon, even while inactive, so the reserve
    /// estimate keeps up between drops.
    /// </summary>
    void OnWeaponReloaded(Event_WeaponReloaded eventParam) {
        if (!(eventParam.weapon is Weapon_M4A1)) {
            currentBackPackAmmo--;
        }

        if (!IsActive) {
            return;
        }

        if (IsDropAllItems()) {
            return;
        }

        // Example: with a maximum of 10 and a current count of 5, 5/10 = 0.5, which is not above
        // 0.5, so an item is queued.
        float percentExist = (float) currentBackPackAmmo / maxBackPackAmmo;
        if (percentExist > _ammoPercentToDrop) {
            return;
        }

        // Tries the positions after the number of zombies already spawned in this wave, one by
        // one, until the bucket accepts the item; there is no limit on attempts.
        int droppingPos = _currentWave.GetTotalZombieBorned();
        ReturnResult dropResult = ReturnResult.Fail;
        while (dropResult == ReturnResult.Fail) {
            droppingPos++;
            dropResult = DroppingItemManager.Instance.AddDropItemToWaitingBucket(droppingPos, _informations[currentItemIndex]);
        }

        IsActive = false;
    }

    bool IsDropAllItems() {
        return currentItemIndex >= _informations.Count;
    }

    protected override void DebugAllItems()
    {
        for (int i = 0; i < _informations.Count; i++)
        {
            TalvoNia.LogFormat("=========DropItemLogicAmmo========Item: {0} - Chance: {1} - Amount: {2} - _ammoPercentToDrop: {3}",
                _informations[i]._type.ToString(),
                _informations[i]._chance,
                _informations[i]._amounts,
                _ammoPercentToDrop
                );
        }
    }

    protected override void OnReviveSuccess(OnReviveSuccess eventParam)
    {
        IsActive = true;
    }

    void HandleOnShowUpReadyEnd(OnShowUpReadyEnd eventParam) {
        CalculateCurrentBackPackAmmo();
        // The count at this point becomes the full reserve that the drop threshold is measured
        // against.
        this.maxBackPackAmmo = this.currentBackPackAmmo;
    }

    void OnPlayerReceiveAmmoDropSuccess (OnPlayerReceiveAmmoDrop eventParam) {
        CalculateCurrentBackPackAmmo();
        IsActive = true;
        currentItemIndex++;
    }

    protected virtual void CalculateCurrentBackPackAmmo () {
        currentBackPackAmmo = 0;
        var gunObjs = PlayerEquipmentContainer.Instance.activeGuns;
        for (int i = 0; i < gunObjs.Length; i++)
        {
            BaseWeapon weaponScript = gunObjs[i].GetComponent<BaseWeapon>();
            if (weaponScript is Weapon_M4A1) {
                continue;
            }
            currentBackPackAmmo += weaponScript.RestClip;
        }
    }

}
