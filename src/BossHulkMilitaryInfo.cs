/*
 * Data for one skill of a boss, whose chosen skill type picks the attack used.
 */
using System;
using UnityEngine;

public enum BossHulkMilitarySkill
{
    KO,
    OK,
}

[Serializable]
public class BossHulkMilitaryInfo : BossSkillInfo
{
    public BossHulkMilitarySkill type;

    public override int GetSkillType()
    {
        return (int)type;
    }
}
