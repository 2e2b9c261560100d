using UnityEngine;

/// <summary>
/// Weapon upgraders: the common stats compound from their base values once per level, the cost
/// grows linearly, and BuildWeaponObject makes the weapon from its prefab with a level's stats.
/// </summary>
public abstract class BaseWeaponUpgrader<T> : BaseUpgrader<T> where T : BaseWeaponInfor
{
    [Header("Weapon")]
    public WEAPON_TYPE type;
    public GameObject weaponPrefab;

    [Header("Damage")]
    public float baseDamage = 100f;
    public float increasingDamage = 0.1f;

    [Header("Fire Rate")]
    public float baseFireRate = 0.15f;
    /// <summary>
    /// Negative, since fireRate is the time between two shots.
    /// </summary>
    public float increasingFireRate = -0.05f;

    [Header("Clip")]
    public int baseAmmoInClip = 30;
    public float increasingAmmoInClip = 0.1f;
    public int baseMaxClip = 5;
    public float increasingMaxClip = 0.1f;

    /// <summary>
    /// The saved level is loaded before any Start, so a gun built in a Start has it.
    /// </summary>
    protected virtual void Awake()
    {
        InitKeys();
        Load();
    }

    protected override T GetUpgradeInfor(T t, int level)
    {
        t = base.GetUpgradeInfor(t, level);
        if (t == null) return null;

        // Same linear cost as the attribute upgraders: base 100 gold at level 2 gives 300.
        t.Cost.gold = (int) (baseCost.gold * (level + 1) * multiplierCostForGold);
        t.Cost.ruby = (int) (baseCost.ruby * (level + 1) * multiplierCostForRuby);
        t.type = type;
        t.damage = GetUpgradeValueByRate(baseDamage, increasingDamage, level);
        t.fireRate = GetUpgradeValueByRate(baseFireRate, increasingFireRate, level);
        t.ammoInClip = (int) GetUpgradeValueByRate(baseAmmoInClip, increasingAmmoInClip, level);
        t.maxClip = (int) GetUpgradeValueByRate(baseMaxClip, increasingMaxClip, level);
        return t;
    }

    /// <summary>
    /// A negative level builds at currentLevel. Returns null when no prefab is set.
    /// </summary>
    public virtual GameObject BuildWeaponObject(int level = -1)
    {
        if (weaponPrefab == null) return null;

        T infor = level < 0 ? GetCurrentInfor() : GetInfor(level);
        GameObject weaponObj = Instantiate(weaponPrefab);
        BaseWeapon weapon = weaponObj.GetComponent<BaseWeapon>();
        if (weapon != null)
        {
            weapon.type = infor.type;
            weapon.damage = infor.damage;
            weapon.fireRate = infor.fireRate;
            weapon.ammoInClip = infor.ammoInClip;
            weapon.maxClip = infor.maxClip;
        }

        return weaponObj;
    }
}
