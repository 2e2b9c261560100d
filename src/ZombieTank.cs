/*
 * A summoner enemy that, once activated and not frozen, spawns a batch of child zombies every
 * summonRate seconds. Each child starts at the tank's position and follows the rest of the tank's
 * waypoint path. Move caches the waypoint list and OnWaypointChanged tracks which waypoint is
 * next, so children join the path where the tank is rather than at its start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieTank : BaseEnemy
{
    public float summonRate = 5; 
    public int summonCountsPerRate = 5; 
    public float intervalSummonPerChild = 0.5f;
    [Header("ZombieTank")]
    [Header("Summon Configs")]
    public GameObject summonZombiePrefab;
    private int nextWaypointIndex;
    private List<Vector3> currentWaypoints;

    protected override void AddEvents()
    {
        base.AddEvents();
        enemyMover.OnMovingCompleted += () =>
        {
            SwitchState(attackingState);
        };
        enemyMover.OnMovingKilled += () =>
        {
            SwitchState(attackingState);
        };
        enemyMover.OnWaypointChanged += OnWaypointChanged;
    }

    protected override void Move()
    {
        // The list is cached here because OnWaypointChanged and GetCurrentWaypoints read it, so
        // Move has to run before either of them.
        currentWaypoints = enemyMover.GetComponent<WaypointsEnemyMover>().waypoints;
        base.Move();
    }
    
    public override void ActiveEnemy()
    {
        base.ActiveEnemy();
        StartCoroutine(StartSummonChild());
    }

    IEnumerator StartSummonChild()
    {
        while (true)
        {
            yield return new WaitForSeconds(summonRate);
            if (!IsFreezing())
            {
                // With defaults a cycle is a 5 s wait plus 5 children spawned 0.5 s apart, about
                // 7.5 s in total.
                yield return StartCoroutine(SummonChildZombie());
            }
        }
    }

    IEnumerator SummonChildZombie()
    {
        for (int i = 0; i < summonCountsPerRate; i++)
        {
            SpawnChildTank();
            yield return new WaitForSeconds(intervalSummonPerChild);
        }
    }

    void OnWaypointChanged(int waypointIndex)
    {
        nextWaypointIndex = waypointIndex;
        // The index is clamped to the last waypoint; for example, index 6 with 6 waypoints becomes
        // 5, so children still get the final point.
        if (nextWaypointIndex >= currentWaypoints.Count)
        {
            nextWaypointIndex = currentWaypoints.Count - 1;
        }
    }

    void SpawnChildTank()
    {
        GameObject childtank = SpawnerManager.Instance.Instantiate(summonZombiePrefab);
        childtank.transform.position = gameObject.transform.position;
        childtank.GetComponent<WaypointsEnemyMover>().waypoints = GetCurrentWaypoints();
        childtank.GetComponent<BaseEnemy>().ActiveEnemy();
        GlobalEventsTrigger.OnZombieSpawnTrigger(childtank.GetComponent<BaseEnemy>());
    }

    List<Vector3> GetCurrentWaypoints()
    {
        List<Vector3> positions = new List<Vector3>();
        // The waypoints from the next one to the end are copied into a new list; with 6 waypoints
        // and index 4, the child gets waypoints 4 and 5.
        for (int i = nextWaypointIndex; i < currentWaypoints.Count; i++)
        {
            positions.Add(currentWaypoints[i]);
        }

        return positions;
    }

    protected override void OnEnterAttackingState()
    {
        base.OnEnterAttackingState();
        animator.SetTrigger("Attack");
    }
}
