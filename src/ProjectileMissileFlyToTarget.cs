/*
 * Missile steered by a coroutine. Each frame it turns toward targetPosition about the z axis and
 * moves along its own up axis at speed. Once the helper's distance to the target falls to 1 or
 * less, it invokes OnFinishMoveToTarget. OnDisable clears that callback and resets IsCanTakeDamage
 * to true.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
///     Missile that go up, then rotate to target to attack
/// </summary>
public class ProjectileMissileFlyToTarget : DamageableEntity
{
    [Header("ProjectileStraightToTarget")] public float lookAtTargetExtraAngle;
    [HideInInspector] public Vector3 targetPosition;
    public Action<ProjectileMissileFlyToTarget> OnFinishMoveToTarget;

    public override void StartMoving()
    {
        base.StartMoving();
        MissileFlyToTarget();
    }

    protected void MissileFlyToTarget()
    {
        StartCoroutine(IE_MissileFlyToTarget(targetPosition));
    }

    protected IEnumerator IE_MissileFlyToTarget(Vector3 targetPosition)
    {
        float turnDuration = 5;
        float turnElapsedTime = 0;
        while (HA_SpaceHelper.Instance.GetDistanceMahattan(gameObject.transform.position, targetPosition) > 1)
        {
            // Zeroing x and y keeps only the turn about the z axis.
            Quaternion newRotation = Quaternion.LookRotation(transform.position - targetPosition, Vector3.forward);
            newRotation.x = 0;
            newRotation.y = 0;

            // The Slerp factor grows with elapsed time: it is 0.5 after 2.5 s and reaches 1 at 5
            // s, when the missile points straight along the target direction.
            transform.rotation = Quaternion.Slerp(transform.rotation,
                newRotation,
                turnElapsedTime / turnDuration);

            // Moving along transform.up sends the missile wherever it currently points, so its
            // path curves as it turns.
            gameObject.transform.Translate(transform.up * speed * Time.deltaTime, Space.World);

            turnElapsedTime += Time.deltaTime;

            yield return null;
        }

        if (OnFinishMoveToTarget != null)
            OnFinishMoveToTarget.Invoke(this);
    }


    protected override void OnTakeDamage()
    {
        base.OnTakeDamage();
        SlowDown();
    }

    private void OnDisable()
    {
        IsCanTakeDamage = true;
        OnFinishMoveToTarget = null;
    }
}
