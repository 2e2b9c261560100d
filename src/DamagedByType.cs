/// <summary>
/// What kind of damage made a hit: weapon bullets, explosions, the electric and flame areas.
/// </summary>
public enum DamagedByType
{
    None,
    BULLET,
    Explosion,
    Electric,
    Flame
}
