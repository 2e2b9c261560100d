using UnityEngine;

/// <summary>
/// Holds a weapon prefab and its upgrader
/// </summary>
class WeaponCreator
{
    public GameObject weaponPrefab;
    /// <summary>
    /// The constructor does not check for null, and GetWeaponInfor dereferences this field on every
    /// call.
    /// </summary>
    public BaseWeaponUpgrader<BaseWeaponInfor> weaponUpgrader;

    public WeaponCreator(GameObject weaponPrefab, BaseWeaponUpgrader<BaseWeaponInfor> weaponUpgrader)
    {
        this.weaponPrefab = weaponPrefab;
        this.weaponUpgrader = weaponUpgrader;
    }

    /// <summary>
    /// Any negative level, including the default -1, means the upgrader's current level; zero and
    /// above ask for that exact level.
    /// </summary>
    public BaseWeaponInfor GetWeaponInfor(int level = -1)
    {
        BaseWeaponInfor result = null;

        //Infor of current level or of another level
        if (level < 0)
        {
            result = weaponUpgrader.GetCurrentInfor();
        }
        else
        {
            result = weaponUpgrader.GetInfor(level);
        }

        return result;
    }
}
