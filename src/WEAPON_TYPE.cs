/// <summary>
/// Kinds of guns the player can own, upgrade and hold.
/// </summary>
public enum WEAPON_TYPE
{
    M4A1,
    AK47,
    AK47_GOLDEN,
    ANACONDA_BLOOD,
    BARRET_M82A1,
    MINIGUN,
    SHOTGUN,
    ROCKET,
    CHAINSAW,
    BLADE,
    FLAME
}
