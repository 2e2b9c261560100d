using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks the enemy through its waypoints in order, in straight lines, each frame by the current
/// speed times deltaTime. OnWaypointChanged gives the index of the waypoint now headed for (0 at
/// the start, the count once the last is reached), then OnMovingCompleted fires.
/// </summary>
public class WaypointsEnemyMover : AbstractEnemyMover
{
    [HideInInspector] public List<Vector3> waypoints = new List<Vector3>();

    private int currentWaypointIndex;
    private bool isMoving;

    public override void StartMoving()
    {
        base.StartMoving();
        currentWaypointIndex = 0;
        isMoving = true;

        if (OnWaypointChanged != null)
        {
            OnWaypointChanged(currentWaypointIndex);
        }

        if (waypoints.Count == 0)
        {
            CompleteMoving();
        }
    }

    public override void StopMoving(bool invokeKilledEvent)
    {
        isMoving = false;

        if (invokeKilledEvent && OnMovingKilled != null)
        {
            OnMovingKilled();
        }
    }

    private void Update()
    {
        if (!isMoving || IsPaused)
        {
            return;
        }

        // What is left of this frame's step carries on past a reached waypoint.
        float step = CurrentSpeed * Time.deltaTime;
        while (isMoving && step > 0f)
        {
            Vector3 target = waypoints[currentWaypointIndex];
            float distance = Vector3.Distance(transform.position, target);
            if (distance > step)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, step);
                return;
            }

            transform.position = target;
            step -= distance;
            currentWaypointIndex++;

            if (OnWaypointChanged != null)
            {
                OnWaypointChanged(currentWaypointIndex);
            }

            if (currentWaypointIndex >= waypoints.Count)
            {
                CompleteMoving();
            }
        }
    }

    private void CompleteMoving()
    {
        isMoving = false;

        if (OnMovingCompleted != null)
        {
            OnMovingCompleted();
        }
    }
}
