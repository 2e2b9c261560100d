/// <summary>
/// Which one-of-a-kind power-up a bonus attribute gives; NONE for plain stat bonuses.
/// </summary>
public enum POWER_UP_UNIQUE
{
    NONE,
    BARRIER,
    FLASH_LIGHT,
    NIGHT_VISION
}
