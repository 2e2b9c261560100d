/*
 * Projectile that tweens straight to targetPosition, optionally turning to face it first. On
 * arrival it invokes OnFinishMoveToTarget instead of hurting the player itself.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
///     Projectile move to target only, with no acceleration
/// </summary>
public class ProjectileStraightToTarget : DamageableEntity
{
    [Header("ProjectileStraightToTarget")] public float lookAtTargetExtraAngle;
    [HideInInspector] public Vector3 targetPosition;
    [HideInInspector] public bool IsLookAtTarget;
    public Action<ProjectileStraightToTarget> OnFinishMoveToTarget;

    public override void StartMoving()
    {
        base.StartMoving();
        LookAtTarget();
        MoveStraightToTarget(gameObject.transform.position, targetPosition);
    }

    protected void MoveStraightToTarget(Vector2 from, Vector2 to)
    {
        var listPointVector3 = new List<Vector3>() {from, to};

        tweenMove = gameObject.transform.DOPath(listPointVector3.ToArray(), speed)
            .SetEase(Ease.Linear).OnComplete(() => OnFinishMoveToTarget?.Invoke(this)).SetSpeedBased();
    }

    protected override void OnTakeDamage()
    {
        base.OnTakeDamage();
        SlowDown();
    }

    private void LookAtTarget()
    {
        if (!IsLookAtTarget) return;

        HA_RotateHelper.Instance.LookAtDestination(gameObject, targetPosition, lookAtTargetExtraAngle);
    }

    private void OnDisable()
    {
        // These resets mean each launch after the object is re-enabled must set IsLookAtTarget and
        // the callback again.
        IsCanTakeDamage = true;
        IsLookAtTarget = false;
        OnFinishMoveToTarget = null;
    }
}
