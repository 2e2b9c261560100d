/// <summary>
/// The default gun: its reserve never runs out, so it always reloads and never counts in the
/// reserve that ammo drops watch.
/// </summary>
public class Weapon_M4A1 : Weapon_Common
{
    protected override bool CanReload()
    {
        return true;
    }

    protected override void UseReserveClip()
    {
    }
}
