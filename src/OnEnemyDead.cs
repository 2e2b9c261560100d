/// <summary>
/// Enemy death payload: the dead BaseEnemy plus details, including the last damaging weapon and an
/// enemy type that defaults to Zombie_Normal.
/// </summary>
public class EnemyDeadInfomation
{
    public EnemyType enemyType = EnemyType.Zombie_Normal;
    public DamageableWeapon lastDamagedWeapon;
}

public class OnEnemyDead : IEventParameterBase
{
    public BaseEnemy deadEnemy;
    public EnemyDeadInfomation deadInfomation;
}
