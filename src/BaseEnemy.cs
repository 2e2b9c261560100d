using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every zombie. ActiveEnemy starts a spawned (or reused) enemy on full health in the
/// active state, where it walks its mover; subclasses switch to the attacking state when the walk
/// ends, where the player is hurt every attackRate seconds; health at zero switches to the death
/// state, which leaves the death effect, raises OnEnemyDead and returns the enemy to the pool.
/// Freeze stops it under an ice shell for a while; SlowDown slows its walk.
/// </summary>
public class BaseEnemy : BaseEntity
{
    /// <summary>
    /// A state of the machine: what runs on entering it, every frame in it, and on leaving it.
    /// </summary>
    protected class EnemyState
    {
        public Action onEnter;
        public Action onDuring;
        public Action onExit;
    }

    [Header("Enemy")]
    public EnemyType enemyType;
    public float maxHealth;
    public float damage;
    public float shieldPenetration;
    public float attackRate = 1f;
    public float speed;
    public int score;

    [Header("Effects")]
    public GameObject deathExp;
    public GameObject[] freezeIcePrefabs;
    public float iceSize = 1f;

    protected float health;
    protected float tempMaxHealth;
    protected float realDamage;

    protected Animator animator;
    protected AbstractEnemyMover enemyMover;
    protected SpriteRenderer spriteRenderer;

    protected EnemyState activeState;
    protected EnemyState attackingState;
    protected EnemyState deathState;
    protected EnemyState currentState;
    protected EnemyState lastState;

    protected DamagedByType deadByDamageType;
    protected DamageableWeapon damagedByWeapon;

    protected FreezeIce freezeIce;
    protected float freezeDuration;
    private bool isFreezing;
    protected Coroutine attackCoroutine;

    public SpriteRenderer SpriteRenderer
    {
        get { return spriteRenderer; }
    }

    /// <summary>
    /// True while walking, before reaching the player; a just spawned enemy is not active yet.
    /// </summary>
    public bool IsActive
    {
        get { return currentState != null && currentState == activeState; }
    }

    protected virtual void Awake()
    {
        InitStates();
        CacheData();
        AddEvents();
    }

    private void InitStates()
    {
        activeState = new EnemyState { onEnter = OnEnterActiveState, onDuring = OnDuringActiveState, onExit = OnExitActiveState };
        attackingState = new EnemyState { onEnter = OnEnterAttackingState, onDuring = OnDuringAttackingState, onExit = OnExitAttackingState };
        deathState = new EnemyState { onEnter = OnEnterDeathState };
    }

    protected virtual void CacheData()
    {
        animator = GetComponent<Animator>();
        enemyMover = GetComponent<AbstractEnemyMover>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Runs once per object; subclasses hook the mover's events here.
    /// </summary>
    protected virtual void AddEvents()
    {
    }

    /// <summary>
    /// Resets what a pooled enemy kept from its last life.
    /// </summary>
    protected virtual void Init()
    {
        health = maxHealth;
        tempMaxHealth = maxHealth;
        realDamage = damage;
        IsCanTakeDamage = true;
        isFreezing = false;
        freezeIce = null;
        deadByDamageType = DamagedByType.None;
        damagedByWeapon = DamageableWeapon.NONE;
        currentState = null;
        lastState = null;
        SetActiveAnimation(true);
    }

    /// <summary>
    /// Called by the spawner once the enemy is placed and its waypoints are set.
    /// </summary>
    public virtual void ActiveEnemy()
    {
        Init();
        SwitchState(activeState);
    }

    public override void Update()
    {
        base.Update();
        if (currentState != null && currentState.onDuring != null)
        {
            currentState.onDuring();
        }
    }

    /// <summary>
    /// Leaves the current state and enters the next; nothing leaves the death state.
    /// </summary>
    protected void SwitchState(EnemyState nextState)
    {
        if (currentState == deathState)
        {
            return;
        }

        if (currentState != null && currentState.onExit != null)
        {
            currentState.onExit();
        }

        currentState = nextState;

        if (currentState.onEnter != null)
        {
            currentState.onEnter();
        }
    }

    protected virtual void OnEnterActiveState()
    {
        Move();
    }

    protected virtual void OnDuringActiveState()
    {
    }

    protected virtual void OnExitActiveState()
    {
    }

    protected virtual void Move()
    {
        enemyMover.speed = speed;
        enemyMover.StartMoving();
    }

    protected virtual void OnEnterAttackingState()
    {
        attackCoroutine = StartCoroutine(Attack());
    }

    protected virtual void OnDuringAttackingState()
    {
    }

    protected virtual void OnExitAttackingState()
    {
        if (attackCoroutine != null)
        {
            StopCoroutine(attackCoroutine);
            attackCoroutine = null;
        }
    }

    /// <summary>
    /// Hurts the player on entering the state and then every attackRate seconds while attacking.
    /// </summary>
    protected virtual IEnumerator Attack()
    {
        while (currentState == attackingState)
        {
            Finder.Instance.playerController.Hurt(realDamage, shieldPenetration);
            Finder.Instance.playerController.CreateBloodExp();
            yield return new WaitForSeconds(attackRate);
        }
    }

    public override void TakeDamage(float amount, DamageExtraInfomation damageInfomation)
    {
        if (!IsCanTakeDamage)
        {
            return;
        }

        deadByDamageType = damageInfomation.damageByType;
        damagedByWeapon = damageInfomation.damageByWeapon;
        DoDamageEnemy(amount);
    }

    protected virtual void DoDamageEnemy(float amount)
    {
        if (!IsCanTakeDamage)
        {
            return;
        }

        health -= amount;
        OnTakeDamage();

        if (health <= 0)
        {
            SwitchToDeath();
        }
    }

    /// <summary>
    /// Restores health up to the current maximum.
    /// </summary>
    public virtual void Heal(float amount)
    {
        if (!IsCanTakeDamage)
        {
            return;
        }

        health = Mathf.Min(health + amount, tempMaxHealth);
    }

    public void SlowDown(float percent, float duration)
    {
        enemyMover.SlowDown(percent, duration);
    }

    protected virtual void SwitchToDeath()
    {
        SwitchState(deathState);
    }

    protected virtual void OnEnterDeathState()
    {
        IsCanTakeDamage = false;
        CancelInvoke("Unfreeze");
        isFreezing = false;
        if (freezeIce != null)
        {
            freezeIce.DoBroken();
            freezeIce = null;
        }

        enemyMover.StopMoving(false);

        GameObject deadExp = SpawnerManager.Instance.Instantiate(GetDeadExpPrefab(deadByDamageType));
        deadExp.transform.position = gameObject.transform.position;

        TriggerEventEnemyDead();
        Remove();
    }

    protected virtual GameObject GetDeadExpPrefab(DamagedByType damagedByType)
    {
        return deathExp;
    }

    protected void TriggerEventEnemyDead()
    {
        EventManager.Instance.TriggerEvent(new OnEnemyDead
        {
            deadEnemy = this,
            deadInfomation = new EnemyDeadInfomation
            {
                enemyType = enemyType,
                lastDamagedWeapon = damagedByWeapon
            }
        });
    }

    public virtual void Remove()
    {
        SpawnerManager.Instance.Destroy(gameObject);
    }

    /// <summary>
    /// Stops walking or attacking under an ice shell for duration seconds, then carries on with
    /// what it was doing. A running freeze is not extended.
    /// </summary>
    public virtual void Freeze(float duration)
    {
        if (!IsCanTakeDamage || IsFreezing())
        {
            return;
        }

        isFreezing = true;
        freezeDuration = duration;
        lastState = currentState;

        enemyMover.PauseMoving();
        if (currentState == attackingState)
        {
            OnExitAttackingState();
        }

        SetActiveAnimation(false);
        SpawnFreezeIce();
        Invoke("Unfreeze", duration);
    }

    private void Unfreeze()
    {
        isFreezing = false;
        // The ice has removed itself by now.
        freezeIce = null;
        SetActiveAnimation(true);

        if (lastState == activeState)
        {
            enemyMover.ResumeMoving();
        }
        else if (lastState == attackingState)
        {
            OnEnterAttackingState();
        }
    }

    protected virtual bool IsFreezing()
    {
        return isFreezing;
    }

    /// <summary>
    /// A random ice prefab over the enemy, scaled by iceSize and drawn five orders above it.
    /// </summary>
    protected virtual void SpawnFreezeIce()
    {
        GameObject iceObj = SpawnerManager.Instance.Instantiate(freezeIcePrefabs[UnityEngine.Random.Range(0, freezeIcePrefabs.Length)]);
        iceObj.transform.position = gameObject.transform.position;
        iceObj.transform.localScale = new Vector3(iceSize, iceSize, 1f);
        freezeIce = iceObj.GetComponent<FreezeIce>();
        freezeIce.SetSortingOrder(spriteRenderer != null ? spriteRenderer.sortingOrder + 5 : 100);
        freezeIce.StartFreeze(freezeDuration);
    }

    protected void SetActiveAnimation(bool enable)
    {
        animator.enabled = enable;
    }
}
