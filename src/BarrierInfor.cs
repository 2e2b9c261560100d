/*
 * Bonus attribute record that also carries the barrier prefab to spawn.
 */
using UnityEngine;

[System.Serializable]
public class BarrierInfor : BaseBonusAttributeInfor
{
    public GameObject barrierPrefab;
}
