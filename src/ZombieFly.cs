/*
 * A flying enemy that attacks when its mover completes or is killed and fires the IsAttacking
 * trigger on entry. Its freeze ice is moved onto its own sprite's sorting layer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ZombieFly : BaseEnemy
{

    protected override void AddEvents()
    {
        base.AddEvents();

        enemyMover.OnMovingCompleted += () =>
        {
            SwitchState(attackingState);
        };

        enemyMover.OnMovingKilled += () =>
        {
            SwitchState(attackingState);
        };
    }

    protected override void CacheData()
    {
        base.CacheData();

        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    protected override void OnEnterAttackingState()
    {
        base.OnEnterAttackingState();
        animator.SetTrigger("IsAttacking");
    }

    protected override void SpawnFreezeIce()
    {
        base.SpawnFreezeIce();
        // After base creates the ice, the ice's child renderer takes this enemy's sorting layer so
        // the two draw on the same layer.
        freezeIce.GetComponentInChildren<SpriteRenderer>().sortingLayerID = gameObject.GetComponentInChildren<SpriteRenderer>().sortingLayerID;
    }


}
