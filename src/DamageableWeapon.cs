/// <summary>
/// The weapon or item a hit came from; the last one recorded on an enemy is the weapon of its
/// kill. Underscores read as spaces in quest titles.
/// </summary>
public enum DamageableWeapon
{
    NONE,
    M4A1,
    AK47,
    AK47_GOLDEN,
    ANACONDA_BLOOD,
    BARRET_M82A1,
    ROCKET,
    SAW_BLADE,
    NORMAL_GRENADE,
    ICE_GRENADE,
    FIRE_GRENADE,
    MISSILE_SUPPORT
}
