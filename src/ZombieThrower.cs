/*
 * A ranged enemy that walks until the player is within distanceToAttack or its movement ends, then
 * stops and throws projectiles at the player. Entering the attacking state starts a throw loop,
 * and leaving it stops every coroutine on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieThrower : BaseEnemy
{
    public float distanceToAttack;
    private Transform playerTrans;
    public GameObject bulletPrefab;
    public Transform attackPoint;
    private bool isThrowing;
    public float throwDelay = 0.4f;

    public override void Start()
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            playerTrans = player.transform;
        }

        base.Start();
    }

    protected override void OnDuringActiveState()
    {
        base.OnDuringActiveState();
        // This needs playerTrans, which Start leaves null when no object is tagged Player.
        if ((transform.position - playerTrans.position).magnitude < distanceToAttack)
        {
            GetComponent<AbstractEnemyMover>().StopMoving(false);
            SwitchState(attackingState);
        }
    }

    protected override void OnEnterAttackingState()
    {
        StartCoroutine(Attack());
    }

    protected override void OnExitAttackingState()
    {
        base.OnExitAttackingState();
        // This also stops any other coroutines this component started, not just the throw loop.
        StopAllCoroutines();
    }

    IEnumerator Attack()
    {
        while (true)
        {
            // Play throw animation
            animator.SetTrigger("Attack");
            // The bullet is spawned throwDelay seconds after the trigger and aimed at where the
            // player is at that moment; it does not track the player afterward.
            yield return new WaitForSeconds(throwDelay);
            SpawnBullet(playerTrans.position);
            yield return new WaitForSeconds(attackRate);
        }
    }

    void SpawnBullet(Vector2 destination)
    {
        GameObject bullet = SpawnerManager.Instance.Instantiate(bulletPrefab);
        bullet.transform.position = attackPoint.position;
        // Damage and shield penetration are copied before Active, so the bullet carries this
        // enemy's current values.
        var bulletComponent = bullet.GetComponent<BulletEnemyThrower>();
        bulletComponent.damage = realDamage;
        bulletComponent.shieldPenetration = shieldPenetration;
        bulletComponent.SetMoveDestination(destination);
        bulletComponent.Active();
    }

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

    public override void OnDrawGizmos()
    {
        base.OnDrawGizmos();
        if (!EnableGizmos)
        {
            return;
        }
    }
}
