/*
 * Fires one BulletBarretM82A1 per shot after the base firing logic. The bullet takes the position
 * and rotation of a random fire point, moves along that point's up axis, and reads its attributes
 * from this weapon, which include the hit-explosion chance, damage and radius.
 */
using UnityEngine;
using DG.Tweening;

public class Weapon_Barret_M82A1 : BaseWeapon
{
    [Header("Barret M82A1")]
    public float hitExplosionChance;
    public float hitExplosionDamage;
    public float hitExplosionRadius;

    protected override void Handle_Firing()
    {
        base.Handle_Firing();
        SpawnBullet();
    }

    private void SpawnBullet()
    {
        var bulletGO = SpawnerManager.Instance.Instantiate(bulletPrefab);
        // The int overload of Random.Range never returns firePositions.Length, so the chosen index
        // always stays inside the array.
        var firePositionTrans = firePositions[Random.Range(0, firePositions.Length)];
        bulletGO.transform.position = firePositionTrans.position;
        bulletGO.transform.rotation = firePositionTrans.rotation;

        BulletBarretM82A1 bullet = bulletGO.GetComponent<BulletBarretM82A1>();
        bullet.SetMoveDirection(firePositionTrans.up);
        bullet.SetAttributes(this);
        bullet.Active();
    }
}
