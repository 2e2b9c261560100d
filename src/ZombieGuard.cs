/*
 * An enemy whose shield absorbs all damage until shieldHeath reaches zero. Each shielded hit also
 * spawns a touch effect and slows the mover. When the shield breaks, the guard records its state,
 * stops attacking and plays a stun for durationLostSheildStun, then resumes moving at
 * fastMovingRate or resumes attacking. Freezing goes through a FreezeEnemyComponent whose start
 * and end callbacks pause and restore the state saved in lastState.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class ZombieGuard : BaseEnemy
{
    [Header("Special")]
    public float shieldHeath;
    public float fastMovingRate;

    public GameObject sheildTouchEffect;
    public Transform sheildTouchEffectPosition;

    /// <summary>
    /// Reset by Init; once true, damage goes to base health.
    /// </summary>
    private bool isLostShield;

    public GameObject effectBrokenShieldPrefab;

    private FreezeEnemyComponent freezeComponent;

    [Header("Sheild Effects")]
    public float durationLostSheildStun = 1f;

    protected override void Init()
    {
        base.Init();
        isLostShield = false;
    }

    protected override void CacheData()
    {
        base.CacheData();

        spriteRenderer = GetComponentInChildren<SpriteRenderer>();

        CacheFreezeComponent();
    }

    void CacheFreezeComponent()
    {
        // The freeze component must be on the same GameObject, and its callbacks are wired here.
        freezeComponent = gameObject.GetComponent<FreezeEnemyComponent>();
        freezeComponent.Init(this);
        freezeComponent.OnFreezeStart = OnFreezeStart;
        freezeComponent.OnFreezeEnd = OnFreezeEnd;
    }

    public override void TakeDamage(float amount, DamageExtraInfomation damageInfomation)
    {
        // Damage beyond the shield is not carried over: with shieldHeath 10, a hit of 25 leaves
        // the shield at -15 and health untouched, and only the next hit reaches base.
        if (!isLostShield)
        {
            shieldHeath -= amount;
            SpawnEffectTouchSheild();

            if (shieldHeath <= 0 && !isLostShield)
            {
                DoLostSheildAffects();
            }

            // Every shielded hit slows the mover, including the one that breaks the shield.
            enemyMover.SlowDown(0.5f, 0.35f);
        }
        else
        {
            base.TakeDamage(amount, damageInfomation);
        }
    }

    void DoLostSheildAffects()
    {
        // The state is saved before StopAttack so that OnLostSheildAffectDone knows whether to
        // resume moving or attacking.
        lastState = currentState;
        isLostShield = true;
        SpawnEffectLostSheild();
        StartCoroutine(IELostSheildAffect());
        StopAttack();
    }

    void SpawnEffectLostSheild()
    {
        GameObject effect = SpawnerManager.Instance.Instantiate(effectBrokenShieldPrefab);
        effect.transform.position = sheildTouchEffectPosition.position;
    }

    IEnumerator IELostSheildAffect()
    {
        enemyMover.PauseMoving();
        SetActiveAnimation(true);
        animator.SetTrigger("IsLostShield");

        yield return new WaitForSeconds(durationLostSheildStun);
        // The stun turned animation on, so a guard frozen during the stun has its animation
        // switched off again to match the freeze.
        if (IsFreezing())
        {
            SetActiveAnimation(false);
        }
        OnLostSheildAffectDone();
    }

    /// <summary>
    /// Resume moving or attacking
    /// </summary>
    void OnLostSheildAffectDone()
    {

        // After losing the shield a moving guard continues at fastMovingRate, but stays still
        // while frozen; a frozen attacker is left to OnFreezeEnd to resume.
        if (lastState == activeState)
        {
            // The faster rate is set even while frozen, so movement resumed later by OnFreezeEnd
            // uses it.
            enemyMover.SetMovingPercent(fastMovingRate);
            if (!IsFreezing())
            {
                enemyMover.ResumeMoving();
            }
        }
        else if (lastState == attackingState && !IsFreezing())
        {
            animator.SetTrigger("IsAttacking");
            attackCoroutine = StartCoroutine(Attack());
        }

    }

    void SpawnEffectTouchSheild()
    {
        GameObject effect = SpawnerManager.Instance.Instantiate(sheildTouchEffect);
        effect.transform.position = sheildTouchEffectPosition.position;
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

    protected override void OnEnterAttackingState()
    {
        base.OnEnterAttackingState();
        animator.SetTrigger("IsAttacking");
    }

    public override void Freeze(float duration)
    {
        freezeComponent.DoFreeze(duration);
    }

    protected override bool IsFreezing()
    {
        return freezeComponent.IsFreezing;
    }

    /// <summary>
    /// Any ice is broken before the guard is returned to the spawner.
    /// </summary>
    public override void Remove()
    {
        freezeComponent.BrokenIce();
        SpawnerManager.Instance.Destroy(gameObject);
    }

    protected override void SwitchToDeath()
    {
        // Ice is broken before dying so that no frozen ice remains with the dead enemy.
        freezeComponent.BrokenIce();
        SwitchState(deathState);
    }

    void OnFreezeStart()
    {

        enemyMover.PauseMoving();
        StopAttack();
        SetActiveAnimation(false);

        // OnFreezeEnd resumes whichever of moving or attacking was current at this point.
        lastState = currentState;
    }

    void OnFreezeEnd()
    {
        if (lastState == activeState)
        {
            enemyMover.ResumeMoving();
        }
        else if (lastState == attackingState)
        {
            attackCoroutine = StartCoroutine(Attack());
        }

        SetActiveAnimation(true);
    }

    protected void StopAttack()
    {
        // Runs the exit-attacking hook without switching state, so currentState still reads as
        // attacking.
        OnExitAttackingState();
    }
}
