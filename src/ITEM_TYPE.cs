/// <summary>
/// Kinds of in-game items (grenades) a slot can hold.
/// </summary>
public enum ITEM_TYPE
{
    NORMAL_GRENADE,
    ICE_GRENADE,
    FIRE_GRENADE,
    FROZEN_GRENADE
}
