/*
 * A healer enemy that, once activated, periodically heals nearby enemies while it moves toward the
 * player and halts when close. ActiveEnemy starts a loop that waits healRate seconds, then runs a
 * timed healing pass over everything healCollider overlaps on layerHeal. Freezing skips a pass or
 * cuts one short. Each frame, Update checks the distance to the player to enter the attacking
 * state, and feeds the squared per-frame movement to the animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieHealer : BaseEnemy
{
    [Header("ZombieHealer")]
    public float distanceToStopMoving = 10f; 
    public CircleCollider2D healCollider; 
    public LayerMask layerHeal; 
    public float healRate = 5f; 
    public float healthPerRate = 50f; 
    public float healDuration = 5f;
    public GameObject effectHeal;
    private Transform playerTransform;
    private EffectHealArea effectHealArea;
    private Vector2 lastPosition;

    public override void Start()
    {
        base.Start();
        // DoHealing relies on effectHealArea being set here.
        playerTransform = Finder.Instance.playerController.transform;
        effectHealArea = healCollider.GetComponent<EffectHealArea>();
    }

    public override void ActiveEnemy()
    {
        base.ActiveEnemy();

        StartCoroutine(StartHeal());
    }

    IEnumerator StartHeal()
    {
        while (true)
        {
            yield return new WaitForSeconds(healRate);
            if (!IsFreezing())
            {
                // Because the loop waits on the inner coroutine, the next healRate wait starts
                // only after a pass ends, so with defaults a cycle is a 5 s wait plus up to 5 s of
                // healing.
                yield return StartCoroutine(DoHealing());
            }
        }
    }

    IEnumerator DoHealing()
    {
        effectHealArea.gameObject.SetActive(true);
        effectHealArea.Enable();
        int steps = 100;
        // With defaults, 5 s over 100 steps gives 0.05 s per step and 50 health over 100 steps
        // gives 0.5 per step, so an uninterrupted pass heals up to 50 per target.
        float durationPerStep = healDuration / steps;
        float healthPerStep = healthPerRate / steps;
        // Heal multiple times
        float elapsedTime = 0f;
        animator.SetBool("IsHealing", true);
        while (true)
        {
            // if has reach time spec then break
            if (elapsedTime >= healDuration) break;

            // if freezing also break
            if (IsFreezing()) break;

            // do heal
            var hits = CommonHelper.Instance.GetHitsCircleCollider(healCollider, gameObject, layerHeal);
            CommonHelper.Instance.HealEnemys(hits, healthPerStep);
            CommonHelper.Instance.CreateEffectHeal(hits,effectHeal);
            elapsedTime += durationPerStep;
            yield return new WaitForSeconds(durationPerStep);
        }
        effectHealArea.Disable();
        animator.SetBool("IsHealing", false);
    }

    public override void Update()
    {
        base.Update();
        CheckStopMoving();
        CheckMovingAnimator();
    }

    private void CheckStopMoving()
    {
        if (currentState != activeState) return;

        if (((Vector2)(transform.position - playerTransform.position)).sqrMagnitude < distanceToStopMoving)
        {
            enemyMover.StopMoving(false);
            SwitchState(attackingState);
        }
    }

    private void CheckMovingAnimator()
    {
        Vector2 change = (Vector2)gameObject.transform.position - lastPosition;
        // This is the squared displacement since the last frame, so the value depends on frame
        // time as well as on movement.
        float speed = Vector2.SqrMagnitude(change);
        lastPosition = gameObject.transform.position;
        animator.SetFloat("speed", speed);
    }

    /// <summary>
    /// The body is empty and base is not called, so entering the attacking state starts nothing
    /// from this class.
    /// </summary>
    protected override void OnEnterAttackingState()
    {
        
    }
}
