/*
 * Weapon stats record adding hit explosion radius and damage values.
 */
using UnityEngine;

public class BarretM82A1Info : BaseWeaponInfor
{
    [Header("BarretM82A1Info")]
    public float explosionRadius = 1f;
    public float explosionDamage = 2000f;
}
