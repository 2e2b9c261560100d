/*
 * Queues spawn requests and handles them one at a time. Each request spawns its prefab at this
 * object's position, raises the spawn event, and gives the enemy's WaypointsEnemyMover the
 * DOTweenPath waypoints plus one random destination, reshaped by AlignZombies when present. The
 * enemy is then activated, and a 1–2 second wait follows before the next request.
 * IsHandlingRequest stops a second coroutine from running: the busy chain restarts itself while
 * requests remain in the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PathSpawn : MonoBehaviour
{
    public Transform[] destinations;

    private DOTweenPath dotTweenPath;
    private bool IsHandlingRequest;

    /// <summary>
    /// x is the minimum and y the maximum delay, in seconds, between spawns.
    /// </summary>
    private Vector2 intervalRandomRange = new Vector2(1.0f, 2.0f);
    private Queue<SpawnWaitingData> waitingSpawnChain = new Queue<SpawnWaitingData>();
    
    private void Awake()
    {
        dotTweenPath = gameObject.GetComponent<DOTweenPath>();
    }

    public void RequestSpawn(SpawnWaitingData data)
    {
        waitingSpawnChain.Enqueue(data);
        StartCoroutine(SpawnEnemy());
    }

    IEnumerator SpawnEnemy()
    {
        // Coroutines started while another is busy end here; their requests stay queued for the
        // running chain.
        if (IsHandlingRequest)
        {
            yield break;
        }

        IsHandlingRequest = true;

        SpawnWaitingData data = waitingSpawnChain.Dequeue();
        var zombieObj = SpawnerManager.Instance.Instantiate(data.prefab);
        zombieObj.transform.position = gameObject.transform.position;
        if (!zombieObj.activeInHierarchy)
        {
            zombieObj.SetActive(true);
        }

        var zombie = zombieObj.GetComponent<BaseEnemy>();
        GlobalEventsTrigger.OnZombieSpawnTrigger(zombie);
        var waypointsEnemyMover = zombie.GetComponent<WaypointsEnemyMover>();
        var zombieAligner = zombieObj.GetComponent<AlignZombies>();

        // Copied into a new list so that appending a destination leaves dotTweenPath.wps
        // unchanged.
        List<Vector3> waypoints = new List<Vector3>(dotTweenPath.wps);
        if (destinations.Length > 0)
        {
            // The integer Range excludes its maximum, so any index from 0 to Length-1 can be
            // picked.
            waypoints.Add(destinations[UnityEngine.Random.Range(0, destinations.Length)].position);
        }

        if (zombieAligner != null)
        {
            Vector3[] wps = zombieAligner.GetEndPointWps(waypoints.ToArray());
            waypointsEnemyMover.waypoints = new List<Vector3>(wps);
        }
        else
        {
            waypointsEnemyMover.waypoints = waypoints;
        }

        zombie.ActiveEnemy();

        float delayNextSpawn = UnityEngine.Random.Range(intervalRandomRange[0], intervalRandomRange[1]);
        yield return new WaitForSeconds(delayNextSpawn);

        // Cleared before the restart so the next SpawnEnemy passes the busy check.
        IsHandlingRequest = false;
        if (waitingSpawnChain.Count <= 0)
        {
            yield break;
        }

        StartCoroutine(SpawnEnemy());
    }
}

public class SpawnWaitingData
{
    public SubWave subWave;
    public GameObject prefab;
}
