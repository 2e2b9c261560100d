/*
 * Computes per-level stats for the Anaconda weapon and copies its area effect values onto a built
 * weapon object. GetInfor fills the shared fields through the inherited GetUpgradeInfor. It then
 * starts the three area stats from their base values and compounds each by its own rate once per
 * level. BuildWeaponObject uses the current level's record unless a non-negative level is passed.
 */
using UnityEngine;

public class AnacondaUpgrader : GeneralWeaponUpgrader
{
    [Header("Radius")]
    public float baseAffectRadius = 1.5f;
    public float increasingAffectRadius = 0.1f;
    
    [Header("Damage")]
    public float baseAffectDamage = 3000;
    public float increasingAffectDamage = 0.1f;
    
    [Header("Duration")]
    public float baseAffectDuration = 3f;
    public float increasingAffectDuration = 0.1f;

    public override BaseWeaponInfor GetInfor(int level)
    {
        BaseWeaponInfor infor = new AnacondaUpgradeInfor();
        infor = GetUpgradeInfor(infor, level);
        AnacondaUpgradeInfor aInfor = (AnacondaUpgradeInfor) infor;
        aInfor.affectRadius = baseAffectRadius;
        aInfor.affectDamage = baseAffectDamage;
        aInfor.affectDuration = baseAffectDuration;

        // At level 2 with the default rates, radius is 1.5 × 1.1 × 1.1 = 1.815, damage is 3000 ×
        // 1.21 = 3630 and duration is 3 × 1.21 = 3.63, while level 0 keeps the base values.
        for (int i = 1; i <= level; i++)
        {
            // Same compounding as GetUpgradeValueByRate, applied inline to three stats.
            aInfor.affectRadius = (1 + increasingAffectRadius) * aInfor.affectRadius;
            aInfor.affectDamage = (1 + increasingAffectDamage) * aInfor.affectDamage;
            aInfor.affectDuration = (1 + increasingAffectDuration) * aInfor.affectDuration;
        }

        return infor;
    }

    public override GameObject BuildWeaponObject(int level = -1)
    {
        GameObject weaponObj = base.BuildWeaponObject(level);
        if (weaponObj == null) return null;

        AnacondaUpgradeInfor infor = (AnacondaUpgradeInfor) GetCurrentInfor();
        if (level >= 0)
        {
            infor = (AnacondaUpgradeInfor) GetInfor(level);
        }

        Weapon_AnacondaBlood weapon = weaponObj.GetComponent<Weapon_AnacondaBlood>();
        if (weapon != null)
        {
            weapon.rangeAffectInfo.damage = infor.affectDamage;
            weapon.rangeAffectInfo.radius = infor.affectRadius;
            weapon.rangeAffectInfo.duration = infor.affectDuration;
        }

        return weaponObj;
    }
}
