using UnityEngine;

/// <summary>
/// One group of a wave: delay seconds after the group before it, its zombies are queued at its
/// PathSpawns (each zombie at a random one). A zombie prefab carrying ZombieMultiSkins is replaced
/// by one of its skins.
/// </summary>
public class SubWave : MonoBehaviour
{
    public float delay;
    public ZombieCreatingNumber zombieNumber;
    public PathSpawn[] pathSpawns;

    public void Spawn()
    {
        for (int i = 0; i < zombieNumber.zombieNumber; i++)
        {
            var prefab = zombieNumber.zombiePrefab;
            var multiSkins = prefab.GetComponent<ZombieMultiSkins>();
            if (multiSkins != null)
            {
                prefab = multiSkins.GetRandomZombiePrefab();
            }

            var pathSpawn = pathSpawns[Random.Range(0, pathSpawns.Length)];
            pathSpawn.RequestSpawn(new SpawnWaitingData { subWave = this, prefab = prefab });
        }
    }
}
