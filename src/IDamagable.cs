/// <summary>
/// Anything a hit can damage: enemies and enemy projectiles. The info tells which weapon and which
/// kind of damage made the hit.
/// </summary>
public interface IDamagable
{
    void TakeDamage(float amount, DamageExtraInfomation damageInfomation);
}
