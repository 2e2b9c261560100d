using UnityEngine;

/// <summary>
/// Barret bullet: flies straight until it touches an enemy or its life time ends; the hit damages
/// that enemy and, with the weapon's hit explosion chance, blows up everything around it.
/// </summary>
public class BulletBarretM82A1 : MonoBehaviour
{
    public float speed = 25f;
    public float lifeTime = 2f;
    public float hitRadius = 0.2f;
    public GameObject explosionPrefab;

    private Weapon_Barret_M82A1 weapon;
    private Vector3 moveDirection;
    private float hideTime;
    private bool isActive;

    public void SetMoveDirection(Vector3 direction)
    {
        moveDirection = direction.normalized;
    }

    public void SetAttributes(Weapon_Barret_M82A1 weapon)
    {
        this.weapon = weapon;
    }

    public void Active()
    {
        hideTime = Time.time + lifeTime;
        isActive = true;
    }

    private void Update()
    {
        if (!isActive)
        {
            return;
        }

        transform.position += moveDirection * speed * Time.deltaTime;

        var hits = Physics2D.CircleCastAll(transform.position, hitRadius, Vector2.zero, 0, weapon.layerMaskEnemy.value);
        if (hits.Length > 0)
        {
            weapon.DoDamage(hits[0], weapon.damage);
            // Chance is a 0..1 fraction, rolled like the item drops.
            if (Random.Range(0f, 1f) <= weapon.hitExplosionChance)
            {
                Explode(transform.position);
            }
            Hide();
            return;
        }

        if (Time.time >= hideTime)
        {
            Hide();
        }
    }

    /// <summary>
    /// Damages every enemy within the weapon's explosion radius, as an explosion of this weapon.
    /// </summary>
    private void Explode(Vector2 position)
    {
        GameObject explosion = SpawnerManager.Instance.Instantiate(explosionPrefab);
        explosion.transform.position = position;

        var hits = Physics2D.CircleCastAll(position, weapon.hitExplosionRadius, Vector2.zero, 0, weapon.layerMaskEnemy.value);
        var info = new DamageExtraInfomation
        {
            damageByWeapon = weapon.damageWeaponType,
            damageByType = DamagedByType.Explosion
        };
        CommonHelper.Instance.DoDamageRaycastHits(hits, weapon.hitExplosionDamage, info);
    }

    private void Hide()
    {
        isActive = false;
        SpawnerManager.Instance.Destroy(gameObject);
    }
}
