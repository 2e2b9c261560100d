/*
 * Projectile that flies along a curved path from its spawn point to the player's blood point and
 * hurts the player on arrival. Hits it takes slow it down.
 */
using DG.Tweening;
using UnityEngine;

public class ProjectileCurveDamageToPlayer : DamageableEntity
{
    public override void StartMoving()
    {
        base.StartMoving();
        MoveWithCurve(gameObject.transform.position, player.positionCreateBlood.position);
    }

    protected void MoveWithCurve(Vector2 from, Vector2 to)
    {
        var listPointVector3 =
            HA_MoveHelper.Instance.GetCurvePath(from, to, false);

        // SetSpeedBased makes speed a rate in units per second rather than a duration.
        tweenMove = gameObject.transform.DOPath(listPointVector3.ToArray(), speed)
            .SetEase(Ease.Linear).OnComplete(() => OnCompleteMoving()).SetSpeedBased();
    }

    protected override void OnTakeDamage()
    {
        base.OnTakeDamage();
        SlowDown();
    }
}
