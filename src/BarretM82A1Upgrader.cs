/*
 * Computes per-level Barret M82A1 stats and writes the explosion values onto a built weapon
 * object. The shared fields come from the inherited GetUpgradeInfor, and explosion radius and
 * damage start from their bases and compound by their rates once per level. BuildWeaponObject uses
 * an explicit non-negative level in place of the current one.
 */
using UnityEngine;

public class BarretM82A1Upgrader : GeneralWeaponUpgrader
{
    [Header("Radius")]
    public float baseExplosionRadius = 1f;
    public float increasingExplosionRadius = 0.1f;
    
    [Header("Damage")]
    public float increasingExplosionDamage = 0.1f;
    public float baseExplosionDamage = 2000f;

    public override BaseWeaponInfor GetInfor(int level)
    {
        BaseWeaponInfor infor = new BarretM82A1Info();
        infor = GetUpgradeInfor(infor, level);
        BarretM82A1Info bInfor = (BarretM82A1Info) infor;
        bInfor.explosionRadius = baseExplosionRadius;
        bInfor.explosionDamage = baseExplosionDamage;

        // With the default rates of 0.1, level 3 gives radius 1 × 1.331 = 1.331 and damage 2000 ×
        // 1.331 = 2662.
        for (int i = 1; i <= level; i++)
        {
            bInfor.explosionRadius = (1 + increasingExplosionRadius) * bInfor.explosionRadius;
            bInfor.explosionDamage = (1 + increasingExplosionDamage) * bInfor.explosionDamage;
        }

        return infor;
    }

    public override GameObject BuildWeaponObject(int level = -1)
    {
        GameObject weaponObj = base.BuildWeaponObject(level);
        if (weaponObj == null) return null;

        var infor = (BarretM82A1Info) GetCurrentInfor();
        if (level >= 0)
        {
            infor = (BarretM82A1Info) GetInfor(level);
        }

        Weapon_Barret_M82A1 weapon = weaponObj.GetComponent<Weapon_Barret_M82A1>();
        if (weapon != null)
        {
            weapon.hitExplosionDamage = infor.explosionDamage;
            weapon.hitExplosionRadius = infor.explosionRadius;
        }

        return weaponObj;
    }
}
