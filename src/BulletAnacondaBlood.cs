/*
 * SetMoveDirection and SetAttributes must run before Active, since Update reads the weapon's layer
 * mask and damage. Each frame the bullet moves, overlap-tests a circle at its new spot, and
 * returns itself to the pool on the first hit or at its deadline.
 */
using UnityEngine;

/// <summary>
/// Anaconda bullet: flies straight until it touches an enemy or its life time ends; the hit
/// damages that enemy and leaves an electric area that hurts and slows whatever stands in it.
/// </summary>
public class BulletAnacondaBlood : MonoBehaviour
{
    public float speed = 15f;
    public float lifeTime = 2f;
    public float hitRadius = 0.2f;

    private Weapon_AnacondaBlood weapon;
    private Vector3 moveDirection;
    private float hideTime;
    private bool isActive;

    public void SetMoveDirection(Vector3 direction)
    {
        moveDirection = direction.normalized;
    }

    public void SetAttributes(Weapon_AnacondaBlood weapon)
    {
        this.weapon = weapon;
    }

    public void Active()
    {
        // Counted from activation: lifeTime 2 activated at 10 s hides at 12 s.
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

        // Zero direction and distance make this an overlap test; only the first hit takes damage
        // directly.
        var hits = Physics2D.CircleCastAll(transform.position, hitRadius, Vector2.zero, 0, weapon.layerMaskEnemy.value);
        if (hits.Length > 0)
        {
            weapon.DoDamage(hits[0], weapon.damage);
            SpawnElectricRange(transform.position);
            Hide();
            return;
        }

        if (Time.time >= hideTime)
        {
            Hide();
        }
    }

    private void SpawnElectricRange(Vector2 position)
    {
        GameObject rangeObj = SpawnerManager.Instance.Instantiate(weapon.electricRangeAffectPrefab);
        rangeObj.transform.position = position;

        RangeAffectElectric rangeAffect = rangeObj.GetComponent<RangeAffectElectric>();
        rangeAffect.Init(weapon.rangeAffectInfo);
        rangeAffect.StartAffect();
    }

    private void Hide()
    {
        // Cleared so a pooled bullet stays still until Active runs again.
        isActive = false;
        SpawnerManager.Instance.Destroy(gameObject);
    }
}
