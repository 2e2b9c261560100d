/*
 * An enemy that enters the attacking state when its mover completes or is killed, and explodes on
 * entering it. The explosion spawns an effect and plays a sound, hurts the player, and removes the
 * enemy before the dead event is raised.
 */
using UnityEngine;

public class ZombieBomber : BaseEnemy
{
    [Header("ZombieBomber")]
    public GameObject explosionPrefab;

    public AudioClipExtend soundEplosion;

    protected override void AddEvents()
    {
        base.AddEvents();

        // Finishing the path and having the movement killed both lead straight to the explosion.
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
        // Without a mover, base movement is skipped entirely.
        if(enemyMover == null)
        {
            return;
        }
        base.Move();
    }

    protected override void OnEnterAttackingState()
    {
        DoSucideExplosion();
    }

    protected virtual void DoSucideExplosion()
    {

        CreateExplosionEffect();
        
        // The player is damaged directly, with no range check, so reaching the attack state is
        // enough to land the hit.
        Finder.Instance.playerController.Hurt(realDamage, shieldPenetration);
        Finder.Instance.playerController.CreateSmoke(gameObject.transform.position);
        SpawnerManager.Instance.Destroy(gameObject);
 
        TriggerEventEnemyDead();
    }

    void CreateExplosionEffect()
    {
        GameObject explosionObj = SpawnerManager.Instance.Instantiate(explosionPrefab);
        explosionObj.transform.position = gameObject.transform.position;

        SoundManager.Instance.PlayChannelSound(6, soundEplosion.clip, soundEplosion.volumeScale);
    }
}
