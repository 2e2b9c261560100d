/*
 * Inspector entry pairing a level number with its barrier prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class BarrierLevelInfor
{
    public int level;
    public GameObject barrierPrefab;
}
