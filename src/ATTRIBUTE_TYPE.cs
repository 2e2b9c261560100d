/// <summary>
/// Player attributes that are upgraded on their own.
/// </summary>
public enum ATTRIBUTE_TYPE
{
    HEALTH,
    SHIELD,
    DAMAGE,
    RELOAD_SPEED
}
