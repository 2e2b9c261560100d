using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves an enemy toward the player's barrier. The walk runs at speed times the moving percent
/// (a lasting change) times the slow-down percent (a timed change); it can be paused and resumed,
/// and stopped for good. OnMovingCompleted fires at the end of the way, OnMovingKilled when the
/// walk is stopped with the event asked for.
/// </summary>
public abstract class AbstractEnemyMover : MonoBehaviour
{
    public float speed;

    public Action OnMovingCompleted;
    public Action OnMovingKilled;
    public Action<int> OnWaypointChanged;

    protected bool IsPaused;
    protected float movingPercent = 1f;
    protected float slowDownPercent = 1f;
    private IEnumerator coroutineSlowDown;

    protected float CurrentSpeed
    {
        get { return speed * movingPercent * slowDownPercent; }
    }

    /// <summary>
    /// Starts the walk from its beginning at full speed, unpaused and not slowed.
    /// </summary>
    public virtual void StartMoving()
    {
        IsPaused = false;
        movingPercent = 1f;
        slowDownPercent = 1f;
        if (coroutineSlowDown != null)
        {
            StopCoroutine(coroutineSlowDown);
            coroutineSlowDown = null;
        }
    }

    /// <summary>
    /// Ends the walk; OnMovingKilled fires only when invokeKilledEvent is true.
    /// </summary>
    public abstract void StopMoving(bool invokeKilledEvent);

    public void PauseMoving()
    {
        IsPaused = true;
    }

    public void ResumeMoving()
    {
        IsPaused = false;
    }

    /// <summary>
    /// Multiplies the speed from now on; 1.5 walks half as fast again.
    /// </summary>
    public void SetMovingPercent(float percent)
    {
        movingPercent = percent;
    }

    /// <summary>
    /// Walks at percent of the speed for duration seconds; a new slow replaces the running one.
    /// </summary>
    public void SlowDown(float percent, float duration)
    {
        if (coroutineSlowDown != null)
        {
            StopCoroutine(coroutineSlowDown);
        }

        coroutineSlowDown = IE_SlowDown(percent, duration);
        StartCoroutine(coroutineSlowDown);
    }

    private IEnumerator IE_SlowDown(float percent, float duration)
    {
        slowDownPercent = percent;
        yield return new WaitForSeconds(duration);
        slowDownPercent = 1f;
        coroutineSlowDown = null;
    }
}
