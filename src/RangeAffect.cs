/*
 * Base for timed area effects. Init copies settings from loose values or a RangeAffectInfo, and
 * must run before StartAffect because the coroutine reads those fields. StartAffect launches a
 * loop that, until duration elapses, circle-casts around the position plus colliderOffset every
 * affectRate seconds. Non-empty hit arrays go to Handle_Affect, and Hide runs once the loop ends.
 * StartEffect spawns effectPrefab, sized by radius, for the same duration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so that one effect's settings can be edited in the inspector and passed to Init as
/// a single object.
/// </summary>
[System.Serializable]
public class RangeAffectInfo
{
    public float radius;
    public float damage;
    public float duration;
    public float affectRate;
    public Vector2 colliderOffset;
    public LayerMask layerMaskCollider;
    public DamageableWeapon damageWeaponType;
}

public class RangeAffect : MonoBehaviour
{
    [Header("Default Attributes")]
    protected float radius;

    protected float damage;
    protected float duration;
    protected float affectRate;
    protected Vector2 colliderOffset;
    protected LayerMask layerMaskCollider;
    protected DamageableWeapon damageWeaponType;

    [Header("References")]
    public GameObject effectPrefab;

    public virtual void Init(float radius, float damage, float duration, float affectRate, Vector2 colliderOffset, LayerMask layerMaskCollider, DamageableWeapon damageWeaponType)
    {
        this.radius = radius;
        this.damage = damage;
        this.duration = duration;
        this.affectRate = affectRate;
        this.colliderOffset = colliderOffset;
        this.layerMaskCollider = layerMaskCollider;
        this.damageWeaponType = damageWeaponType;
    }

    public virtual void Init(RangeAffectInfo info)
    {
        radius = info.radius;
        damage = info.damage;
        duration = info.duration;
        affectRate = info.affectRate;
        colliderOffset = info.colliderOffset;
        layerMaskCollider = info.layerMaskCollider;
        this.damageWeaponType = info.damageWeaponType;
    }

    public virtual void StartAffect()
    {
        StartCoroutine(DoAffect());
        // The coroutine's first tick runs inside StartCoroutine, so the first hits are handled
        // before the particle is spawned.
        StartEffect();
    }

    protected IEnumerator DoAffect()
    {
        // For example, duration 3 with affectRate 1 ticks at roughly 0, 1 and 2 seconds, and then
        // calls Hide.
        float affectEndTime = Time.time + duration;
        while (affectEndTime > Time.time)
        {
            Vector2 origin = (Vector2) gameObject.transform.position + colliderOffset;
            // A zero direction and zero distance turn the cast into an overlap check of the
            // circle.
            var hits = Physics2D.CircleCastAll(origin, radius, Vector2.zero, 0, layerMaskCollider.value);
            if (hits.Length > 0)
            {
                Handle_Affect(hits);
            }

            yield return new WaitForSeconds(affectRate);
        }

        Hide();
    }

    protected virtual void StartEffect()
    {
        CommonHelper.Instance.SpawnAutoHideParticle(effectPrefab, gameObject.transform.position, duration, radius);
    }

    protected virtual void Handle_Affect(RaycastHit2D[] hits)
    {
    }

    protected virtual void Hide()
    {
    }

    protected void OnDrawGizmos()
    {
    }

    protected void DrawDebugColliderSize()
    {
    }
}
