/// <summary>
/// Holds all its rockets in one clip and never reloads; ammo drops refill the clip.
/// </summary>
public class Weapon_Rocket : Weapon_Common
{
    protected override bool CanReload()
    {
        return false;
    }
}
