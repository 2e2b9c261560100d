/// <summary>
/// PlayerPrefs keys of the saved grenade levels.
/// </summary>
public enum ItemLevelSaveKey
{
    NOR_GRE_LEVEL,
    ICE_GRE_LEVEL,
    FIRE_GRE_LEVEL
}
