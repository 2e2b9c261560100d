using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Carries a thrown grenade along an arc to its target at a constant speed and reports the
/// landing point.
/// </summary>
public class GrenadeMover : MonoBehaviour
{
    public float speed = 8f;
    [HideInInspector] public Vector3 targetPosition;
    public Action<Vector2> OnCompleteMoving;

    public void Move()
    {
        var path = HA_MoveHelper.Instance.GetCurvePath(transform.position, targetPosition);

        transform.DOPath(path.ToArray(), speed)
            .SetEase(Ease.Linear)
            .SetSpeedBased()
            .OnComplete(() =>
            {
                if (OnCompleteMoving != null)
                    OnCompleteMoving(targetPosition);
            });
    }
}
