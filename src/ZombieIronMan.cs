/*
 * An enemy that walks its path, switches to attacking when its mover completes or is killed, and
 * then repeatedly hurts the player. Incoming damage is scaled by its source before it is applied
 * through DoDamageEnemy: bullet damage is reduced and every other damage type is increased.
 * Animation events toggle the left and right laser objects.
 */
using System.Collections;
using UnityEngine;

public class ZombieIronMan : BaseEnemy
{
    public float decreaseDamageAmountPercent = 0.5f;
    public float increaseDamageAmountPercent = 1.5f;
    [Header("Zombie Iron Man")]
    public GameObject[] lasers;
    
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

    /// <summary>
    /// Example with defaults: 40 bullet damage becomes 20, while 40 of any other type becomes 60.
    /// The scaled amount goes to DoDamageEnemy after base.TakeDamage has run with the unscaled
    /// amount.
    /// </summary>
    public override void TakeDamage(float amount, DamageExtraInfomation damageInfomation)
    {
        base.TakeDamage(amount, damageInfomation);
        if (damageInfomation.damageByType == DamagedByType.BULLET)
        {
            amount *= decreaseDamageAmountPercent;
        }
        else
        {
            amount *= increaseDamageAmountPercent;
        }

        deadByDamageType = damageInfomation.damageByType;
        damagedByWeapon = damageInfomation.damageByWeapon;

        DoDamageEnemy(amount);
    }

    protected override void OnEnterAttackingState()
    {
        base.OnEnterAttackingState();
        animator.SetTrigger("Attack");
    }
    
    protected override IEnumerator Attack()
    {
        // The first hit lands 1 s after the attack begins, and the loop ends once the state has
        // changed, which is checked after each attackRate wait.
        yield return new WaitForSeconds(1f);
        while (currentState == attackingState)
        {
            Finder.Instance.playerController.Hurt(realDamage, shieldPenetration);
            Finder.Instance.playerController.CreateBloodExp();
            yield return new WaitForSeconds(attackRate);
        }
    }
    /* -----------------
     * This show when attack recieve event from animation
     * ------------------ */

    public void SetActiveLaserLeft(int enable)
    {
        // Any positive int enables the laser, while zero or a negative value disables it;
        // lasers[0] is the left laser.
        bool isEnable = enable > 0;
        lasers[0].gameObject.SetActive(isEnable);
    }

    public void SetActiveLaserRight(int enable)
    {
        // lasers[1] is the right laser, so the array needs at least two entries.
        bool isEnable = enable > 0;
        lasers[1].gameObject.SetActive(isEnable);
    }

    public void DisableAllLasers()
    {
        for (int i = 0; i < lasers.Length; i++)
        {
            lasers[i].gameObject.SetActive(false);
        }
    }
}
