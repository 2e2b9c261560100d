/// <summary>
/// PlayerPrefs keys of the saved weapon levels; the blade's key keeps its old spelling.
/// </summary>
public enum WeaponLevelSaveKey
{
    M4A1_LEVEL,
    AK47_LEVEL,
    MINIGUN_LEVEL,
    SHOTGUN_LEVEL,
    ROCKET_LEVEL,
    CHAINSAW_LEVEL,
    BLAKE_KEY,
    FLAME_LEVEL
}
