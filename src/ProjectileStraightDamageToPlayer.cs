/*
 * Projectile that tweens in a straight line to the player's blood point, as it was at launch, and
 * hurts the player on arrival. Hits it takes slow it down.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ProjectileStraightDamageToPlayer : DamageableEntity
{
    public override void StartMoving()
    {
        base.StartMoving();
        MoveStraightToTarget(gameObject.transform.position, player.positionCreateBlood.position);
    }

    protected void MoveStraightToTarget(Vector2 from, Vector2 to)
    {
        // Two points give a straight path, and SetSpeedBased treats speed as units per second.
        var listPointVector3 = new List<Vector3>() { from, to };

        tweenMove = gameObject.transform.DOPath(listPointVector3.ToArray(), speed)
              .SetEase(Ease.Linear).OnComplete(() =>OnCompleteMoving()).SetSpeedBased();
    }

    protected override void OnTakeDamage()
    {
        base.OnTakeDamage();
        SlowDown();
    }
}
