using UnityEngine;
using System;
using TMPro;

/// <summary>
/// Information of boss's attack
/// </summary>
[Serializable]
public class BossAttackInfo
{
    /// <summary>
    /// Chance is kept between 0 and 1 by the inspector range, so it reads as a fraction, not a
    /// percent.
    /// </summary>
    [Range(0, 1)]
    public float chance;
    public float delayAttack;
    /// <summary>
    /// An Action is not serialized by Unity, so this must be assigned in code at runtime.
    /// </summary>
    public Action attackMethod;
}
