using System;

/// <summary>
/// A weapon's common stats at one level.
/// </summary>
[Serializable]
public class BaseWeaponInfor : BaseInfor
{
    public WEAPON_TYPE type;
    public float damage;
    public float fireRate;
    public int ammoInClip;
    public int maxClip;
}
