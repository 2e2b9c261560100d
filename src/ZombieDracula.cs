/*
 * An enemy with two forms. The first time it enters the attacking state, it spawns an awakening
 * effect, swaps to its second damage collider and resets its health to healthAwake. The IsAwaken
 * flag, cleared by Init, then picks the larger freeze ice and the awakened death effect. Both
 * mover completion and a killed movement start the attack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ZombieDracula : BaseEnemy
{
    [Header("Zombie Dracula")]
    public float healthAwake;

    public GameObject effectExplosionAwake;
    public BoxCollider2D colliderNormal;
    public BoxCollider2D colliderAwaken;
    public GameObject deathExpAwake;
    public GameObject freezeIceAwake;
    /// <summary>
    /// False until the first attack and true from then until Init runs again.
    /// </summary>
    protected bool IsAwaken;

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

    protected override void Init()
    {
        base.Init();
        // Restores the normal collider so a reused enemy starts in its first form.
        EnableColliderTakeDamage(colliderNormal);
        IsAwaken = false;
    }

    protected override void CacheData()
    {
        base.CacheData();

        // The first child sprite renderer is used for the freeze ice sorting order.
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    protected override void OnEnterAttackingState()
    {
        base.OnEnterAttackingState();
        animator.SetTrigger("IsAttacking");

        // Awakening happens only once; later entries into the attack state only retrigger the
        // animation.
        if (!IsAwaken)
        {
            SpawnEffectExplosionAwake();
            EnableColliderTakeDamage(colliderAwaken);
            // With healthAwake 500, health and tempMaxHealth both become 500, so any health left
            // from the first form is discarded.
            SetNewHealth(healthAwake);
            IsAwaken = true;
        }
    }

    void EnableColliderTakeDamage(BoxCollider2D collider)
    {
        // Any collider other than colliderNormal, including null, activates the awakened collider.
        if (collider == colliderNormal)
        {
            colliderNormal.gameObject.SetActive(true);
            colliderAwaken.gameObject.SetActive(false);
        }
        else
        {
            colliderNormal.gameObject.SetActive(false);
            colliderAwaken.gameObject.SetActive(true);
        }
    }

    void SpawnEffectExplosionAwake()
    {
        GameObject effect = SpawnerManager.Instance.Instantiate(effectExplosionAwake);
        effect.transform.position = gameObject.transform.position;
    }

    protected virtual void SetNewHealth(float amount)
    {
        health = amount;
        tempMaxHealth = health;
    }

    protected override void SpawnFreezeIce()
    {
        if (IsAwaken)
        {
            GameObject freezeObj = SpawnerManager.Instance.Instantiate(freezeIceAwake);
            freezeObj.transform.position = gameObject.transform.position;
            // The awakened ice is scaled to 1.5 and drawn 5 sorting orders above the enemy sprite
            // so it covers the larger form.
            freezeObj.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            freezeIce = freezeObj.GetComponent<FreezeIce>();
            freezeIce.SetSortingOrder(spriteRenderer.sortingOrder + 5);
            freezeIce.StartFreeze(freezeDuration);

        }
        else
        {
            base.SpawnFreezeIce();
        }
    }

    protected override GameObject GetDeadExpPrefab(DamagedByType damagedByType)
    {
        if (!IsAwaken)
        {
            return base.GetDeadExpPrefab(damagedByType);
        }
        else
        {
            return deathExpAwake;
        }
    }
}
