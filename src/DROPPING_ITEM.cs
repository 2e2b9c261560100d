/// <summary>
/// Kinds of items a killed zombie can drop.
/// </summary>
public enum DROPPING_ITEM
{
    AMMO,
    HEALTH,
    GOLD,
    RUBY
}
