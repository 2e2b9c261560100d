/*
 * Produces AK47 stat records per level and applies them to a built weapon object. GetInfor and
 * GetCurrentInfor both go through GetAK47UpgradeInfor, which fills the shared fields with the
 * inherited GetUpgradeInfor and then adds the AK47-only count. BuildWeaponObject reads those
 * records after the base class has built the object.
 */
using UnityEngine;

public class AK47Upgrader : BaseWeaponUpgrader<BaseWeaponInfor>
{
    [Header("Special")]
    public float baseBonusCritChancePercent;
    public int baseZombieThoughCount = 1;

    public BaseWeaponInfor GetAK47UpgradeInfor(int level)
    {
        BaseWeaponInfor t = new AK47Infor();
        t = GetUpgradeInfor(t, level);
        (t as AK47Infor).zombieThrougCount = baseZombieThoughCount;
        return t;
    }

    public override BaseWeaponInfor GetCurrentInfor()
    {
        return this.GetAK47UpgradeInfor(currentLevel);
    }
    
    public override BaseWeaponInfor GetInfor(int level)
    {
        return GetAK47UpgradeInfor(level);
    }

    protected override void InitKeys()
    {
        levelKey = WeaponLevelSaveKey.AK47_LEVEL.ToString();
        unlocKey = "AK47_UNLOCK";
    }

    public override GameObject BuildWeaponObject(int level = -1)
    {
        GameObject weaponObj = base.BuildWeaponObject(level);
        if (weaponObj == null) return null;

        AK47Infor infor = (AK47Infor) GetCurrentInfor();
        // The default of -1 keeps the current level's stats, while any non-negative level builds
        // with that level's stats instead.
        if (level >= 0)
        {
            infor = (AK47Infor) GetInfor(level);
        }

        Weapon_AK47 weapon = weaponObj.GetComponent<Weapon_AK47>();
        if (weapon != null)
        {
            weapon.zombieThoughCount = infor.zombieThrougCount;
        }

        return weaponObj;
    }
}
