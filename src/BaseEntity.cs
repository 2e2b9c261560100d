using UnityEngine;

/// <summary>
/// Base for what stands on the field and can be shot: enemies and enemy projectiles. A hit is
/// taken only while IsCanTakeDamage is set; Hide returns the object to the pool and stops it from
/// taking hits.
/// </summary>
public class BaseEntity : MonoBehaviour, IDamagable
{
    public bool EnableGizmos;

    [HideInInspector] public bool IsCanTakeDamage = true;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void TakeDamage(float amount, DamageExtraInfomation damageInfomation)
    {
        if (!IsCanTakeDamage)
        {
            return;
        }

        OnTakeDamage();
    }

    /// <summary>
    /// Called for every hit taken; subclasses react here (projectiles slow down).
    /// </summary>
    protected virtual void OnTakeDamage()
    {
    }

    public virtual void Hide()
    {
        IsCanTakeDamage = false;
        SpawnerManager.Instance.Destroy(gameObject);
    }

    public virtual void OnDrawGizmos()
    {
    }
}
