/// <summary>
/// Event payload with an enemy and a running spawned-zombie count.
/// </summary>
public class OnWaveRootSpawnEnemy : IEventParameterBase
{
    public BaseEnemy _enemy;
    public int _totalZombieSpawned;
}
