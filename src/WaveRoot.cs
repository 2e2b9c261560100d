using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's waves: every child of this object is a wave, and the SubWaves under it run in
/// order. A wave ends when its zombies are all born and dead; minIntervalWaves seconds later the
/// next wave starts. Each sub-wave start raises OnSubWaveChange and OnWaveProgressChanged (the
/// share of the level's zombies sent so far); every spawn raises OnWaveRootSpawnEnemy.
/// OnAllZombiesDead fires when the last wave ends.
/// </summary>
public class WaveRoot : MonoBehaviour
{
    public float minIntervalWaves = 3f;

    public Action OnAllZombiesDead;

    private List<SubWave[]> waves = new List<SubWave[]>();
    private int currentWaveIndex;
    private int totalZombies;
    private int totalZombieBorned;
    private int levelZombieBorned;
    private HashSet<BaseEnemy> aliveEnemies = new HashSet<BaseEnemy>();

    public int CurrentWaveIndex
    {
        get { return currentWaveIndex; }
    }

    /// <summary>
    /// Zombies the sub-waves send; summoned ones are not counted.
    /// </summary>
    public int TotalZombies
    {
        get { return totalZombies; }
    }

    private void Awake()
    {
        foreach (Transform wave in transform)
        {
            var subWaves = wave.GetComponentsInChildren<SubWave>();
            waves.Add(subWaves);
            foreach (var subWave in subWaves)
            {
                totalZombies += subWave.zombieNumber.zombieNumber;
            }
        }

        EventManager.Instance.AddListener<EnemySpawn>(OnEnemySpawn);
        EventManager.Instance.AddListener<OnEnemyDead>(OnEnemyDead);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<EnemySpawn>(OnEnemySpawn);
        EventManager.Instance.RemoveListener<OnEnemyDead>(OnEnemyDead);
    }

    /// <summary>
    /// Every zombie spawned so far, summoned ones included.
    /// </summary>
    public int GetTotalZombieBorned()
    {
        return totalZombieBorned;
    }

    public void StartWaves()
    {
        StartCoroutine(RunWaves());
    }

    public void StopWaves()
    {
        StopAllCoroutines();
    }

    private IEnumerator RunWaves()
    {
        int zombiesSent = 0;
        for (int waveIndex = 0; waveIndex < waves.Count; waveIndex++)
        {
            currentWaveIndex = waveIndex;
            var subWaves = waves[waveIndex];
            for (int subWaveIndex = 0; subWaveIndex < subWaves.Length; subWaveIndex++)
            {
                var subWave = subWaves[subWaveIndex];
                yield return new WaitForSeconds(subWave.delay);

                zombiesSent += subWave.zombieNumber.zombieNumber;
                // Raised before the spawn requests, so listeners read the born count from before
                // this sub-wave.
                EventManager.Instance.TriggerEvent(new OnSubWaveChange { subWave = subWave, currentSubWaveIndex = subWaveIndex });
                EventManager.Instance.TriggerEvent(new OnWaveProgressChanged
                {
                    newProgress = (float)zombiesSent / totalZombies,
                    minIntervalWaves = minIntervalWaves
                });
                subWave.Spawn();
            }

            int waveZombiesSent = zombiesSent;
            yield return new WaitUntil(() => levelZombieBorned >= waveZombiesSent && aliveEnemies.Count == 0);

            if (waveIndex < waves.Count - 1)
            {
                yield return new WaitForSeconds(minIntervalWaves);
            }
        }

        if (OnAllZombiesDead != null)
        {
            OnAllZombiesDead();
        }
    }

    private void OnEnemySpawn(EnemySpawn eventParam)
    {
        totalZombieBorned++;
        // A zombie sent by a sub-wave is announced before it is activated; a summoned one is
        // announced already walking.
        if (!eventParam.enemy.IsActive)
        {
            levelZombieBorned++;
        }
        aliveEnemies.Add(eventParam.enemy);

        EventManager.Instance.TriggerEvent(new OnWaveRootSpawnEnemy { _enemy = eventParam.enemy, _totalZombieSpawned = totalZombieBorned });
    }

    private void OnEnemyDead(OnEnemyDead eventParam)
    {
        aliveEnemies.Remove(eventParam.deadEnemy);
    }
}
