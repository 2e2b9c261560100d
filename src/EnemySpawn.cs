/// <summary>
/// Event payload carrying a single BaseEnemy reference.
/// </summary>
public class EnemySpawn : IEventParameterBase
{
    public BaseEnemy enemy;
}
