/*
 * Base for one boss skill: a roll threshold, the attack to run, and an integer type.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class BossSkillInfo
{
    [Range(0f, 1f)]
    public float chance;

    public Action attackMethod;

    public abstract int GetSkillType();
}
