/*
 * Weapon stats record adding area effect radius, damage and duration.
 */
using UnityEngine;

public class AnacondaUpgradeInfor : BaseWeaponInfor
{
    [Header("Anaconda Upgrade Infor")]
    public float affectRadius = 1;
    public float affectDamage = 2000;
    public float affectDuration = 3;
}
