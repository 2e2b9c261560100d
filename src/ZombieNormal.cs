/*
 * A basic enemy that walks its mover's path and enters the attacking state when movement completes
 * or the mover is killed, which fires the Attack animation trigger. Move is skipped when no mover
 * is assigned.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ZombieNormal : BaseEnemy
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
    
    protected override void Move()
    {
        if (enemyMover == null)
        {
            return;
        }
        
        base.Move();
    }
    
    protected override void OnEnterAttackingState()
    {
        base.OnEnterAttackingState();
        animator.SetTrigger("Attack");
    }
}
