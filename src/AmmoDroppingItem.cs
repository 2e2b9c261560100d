/*
 * Grants ammo to the player's active guns when the pickup is enabled, alongside the base timed use
 * and despawn. M4A1 guns get nothing, rocket and saw-blade guns get extra rounds in the clip, and
 * every other gun gets extra clips.
 */
using UnityEngine;

/// <summary>
/// Ammo dropping item.
/// </summary>
public class AmmoDroppingItem : DroppingItem {
    public float bonusClipPercent;
    public float bonusAmmoInClipPercent;

    void Awake() {
        droppingItem = DROPPING_ITEM.AMMO;
    }

    protected override void OnEnable() {
        base.OnEnable();
       
        var availableGuns = PlayerEquipmentContainer.Instance.activeGuns;

        foreach (var item in availableGuns)
        {
            var weapon = item.GetComponent<BaseWeapon>();
            if (weapon == null || weapon is Weapon_M4A1) continue;
            if (weapon is Weapon_Rocket || weapon is Weapon_SawBlade)
            {
                // Truncating can reach 0, so the bonus is at least 1: ammoInClip 3 at 0.2 gives
                // 0.6, truncated to 0, raised to 1.
                int bonusAmmo = Mathf.Max ((int)(weapon.ammoInClip * bonusAmmoInClipPercent), 1);
                weapon.AddBonusAmmoInClip (bonusAmmo);
            }else 
            {
                int bonusClip = Mathf.Max ((int)(weapon.maxClip * bonusClipPercent), 1);
                weapon.AddBonusAmmoClip (bonusClip);  
            }
        }
    }

    public override void Use() {
        base.Use();
    }
}
