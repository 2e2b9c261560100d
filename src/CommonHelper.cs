using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared gameplay helpers: area queries through Physics2D, and applying damage, heal, freeze and
/// slow to what such a query hit. A target hit through several of its colliders is handled once.
/// </summary>
public class CommonHelper
{
    private static CommonHelper _Instance;

    public static CommonHelper Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new CommonHelper();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// How long one SlowDownEnemys slow lasts; area effects apply it again on every tick.
    /// </summary>
    public float slowDownDuration = 1f;

    /// <summary>
    /// Everything on the layers inside the circle collider, its radius scaled by the object's scale.
    /// </summary>
    public RaycastHit2D[] GetHitsCircleCollider(CircleCollider2D circleCollider, GameObject gameObject, LayerMask layerMask)
    {
        Vector3 scale = gameObject.transform.lossyScale;
        float radius = circleCollider.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
        Vector2 origin = circleCollider.bounds.center;
        // Zero direction and distance make this a circle overlap test.
        return Physics2D.CircleCastAll(origin, radius, Vector2.zero, 0, layerMask.value);
    }

    public void HealEnemys(RaycastHit2D[] hits, float amount)
    {
        foreach (var enemy in GetTargets<BaseEnemy>(hits))
        {
            enemy.Heal(amount);
        }
    }

    /// <summary>
    /// Spawns the heal effect on each enemy that was hit.
    /// </summary>
    public void CreateEffectHeal(RaycastHit2D[] hits, GameObject effectPrefab)
    {
        foreach (var enemy in GetTargets<BaseEnemy>(hits))
        {
            GameObject effect = SpawnerManager.Instance.Instantiate(effectPrefab);
            effect.transform.position = enemy.transform.position;
        }
    }

    public void FreezeEnemys(RaycastHit2D[] hits, float duration)
    {
        foreach (var enemy in GetTargets<BaseEnemy>(hits))
        {
            enemy.Freeze(duration);
        }
    }

    public void DoDamageRaycastHits(RaycastHit2D[] hits, float damage, DamageExtraInfomation damageInfomation)
    {
        foreach (var target in GetTargets<IDamagable>(hits))
        {
            target.TakeDamage(damage, damageInfomation);
        }
    }

    /// <summary>
    /// Enemies hit walk at speedPercent of their speed (0.7 is 70%) for slowDownDuration seconds.
    /// </summary>
    public void SlowDownEnemys(RaycastHit2D[] hits, float speedPercent)
    {
        foreach (var enemy in GetTargets<BaseEnemy>(hits))
        {
            enemy.SlowDown(speedPercent, slowDownDuration);
        }
    }

    /// <summary>
    /// Spawns the particle at position, sized to the radius, and returns it to the pool after
    /// duration seconds.
    /// </summary>
    public void SpawnAutoHideParticle(GameObject particlePrefab, Vector3 position, float duration, float radius)
    {
        GameObject particle = SpawnerManager.Instance.Instantiate(particlePrefab);
        particle.transform.position = position;
        particle.transform.localScale = new Vector3(radius, radius, 1f);
        SpawnerManager.Instance.StartCoroutine(IE_HideAfter(particle, duration));
    }

    private IEnumerator IE_HideAfter(GameObject particle, float duration)
    {
        yield return new WaitForSeconds(duration);
        SpawnerManager.Instance.Destroy(particle);
    }

    /// <summary>
    /// The collider's size in world units, e.g. size (2, 1) on an object scaled (3, 3) gives (6, 3).
    /// </summary>
    public Vector2 GetBoxColliderSizeWithScale(BoxCollider2D boxCollider, GameObject gameObject)
    {
        Vector3 scale = gameObject.transform.lossyScale;
        return new Vector2(boxCollider.size.x * Mathf.Abs(scale.x), boxCollider.size.y * Mathf.Abs(scale.y));
    }

    public void SetParticleEmissionRate(ParticleSystem.EmissionModule emission, float rate)
    {
        emission.rateOverTime = rate;
    }

    /// <summary>
    /// The owner of each hit collider: the nearest object up its parents that has a T.
    /// </summary>
    private List<T> GetTargets<T>(RaycastHit2D[] hits) where T : class
    {
        var targets = new List<T>();
        foreach (var hit in hits)
        {
            T target = hit.collider.GetComponentInParent<T>();
            if (target != null && !targets.Contains(target))
            {
                targets.Add(target);
            }
        }
        return targets;
    }
}
