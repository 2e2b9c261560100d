/// <summary>
/// Holds all its blades in one clip and never reloads; ammo drops refill the clip.
/// </summary>
public class Weapon_SawBlade : Weapon_Common
{
    protected override bool CanReload()
    {
        return false;
    }
}
