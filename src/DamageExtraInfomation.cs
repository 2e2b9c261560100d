/// <summary>
/// A plain holder that pairs the weapon that dealt damage with a damage-type value.
/// </summary>
public class DamageExtraInfomation
{
    public DamageableWeapon damageByWeapon;
    public DamagedByType damageByType;
};
