using DG.Tweening;
using UnityEngine;

/// <summary>
/// What a thrower zombie throws: flies in an arc, at speed units per second, to the point it was
/// aimed at (where the player stood) and hurts the player on arrival. A shot slows it down.
/// </summary>
public class BulletEnemyThrower : DamageableEntity
{
    private Vector2 moveDestination;

    public void SetMoveDestination(Vector2 destination)
    {
        moveDestination = destination;
    }

    public void Active()
    {
        IsCanTakeDamage = true;
        StartMoving();
    }

    public override void StartMoving()
    {
        base.StartMoving();
        var path = HA_MoveHelper.Instance.GetCurvePath(gameObject.transform.position, moveDestination, false);

        tweenMove = gameObject.transform.DOPath(path.ToArray(), speed)
            .SetEase(Ease.Linear).OnComplete(() => OnCompleteMoving()).SetSpeedBased();
    }

    protected override void OnTakeDamage()
    {
        base.OnTakeDamage();
        SlowDown();
    }
}
