/// <summary>
/// Bonus gear bought beside the weapons: the barrier and the two vision items.
/// </summary>
public enum BONUS_ATTRIBUTE_TYPE
{
    BARRIER,
    FLASH_LIGHT,
    NIGHT_VISION
}
