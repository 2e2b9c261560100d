/*
 * Weapon stats record carrying one extra per-level count for the AK47.
 */
using UnityEngine;

public class AK47Infor : BaseWeaponInfor
{
    public int zombieThrougCount = 1;
}
