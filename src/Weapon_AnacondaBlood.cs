/*
 * Fires one BulletAnacondaBlood per shot. After the base firing logic runs, a bullet from
 * SpawnerManager is placed at a randomly chosen fire point, pointed along that point's up axis,
 * given this weapon's attributes and activated.
 */
using UnityEngine;
using DG.Tweening;

public class Weapon_AnacondaBlood : BaseWeapon
{
    [Header("Weapon Anaconda Blood")]
    public GameObject electricRangeAffectPrefab;

    public RangeAffectElectricInfo rangeAffectInfo;

    protected override void Handle_Firing()
    {
        base.Handle_Firing();
        SpawnBullet();
    }

    private void SpawnBullet()
    {
        var bulletGO = SpawnerManager.Instance.Instantiate(bulletPrefab);
        // With int arguments, Random.Range excludes the maximum, so the index is any value from 0
        // to Length-1.
        var firePositionTrans = firePositions[Random.Range(0, firePositions.Length)];
        bulletGO.transform.position = firePositionTrans.position;
        bulletGO.transform.rotation = firePositionTrans.rotation;

        BulletAnacondaBlood bullet = bulletGO.GetComponent<BulletAnacondaBlood>();
        bullet.SetMoveDirection(firePositionTrans.up);
        bullet.SetAttributes(this);
        bullet.Active();
    }
}
