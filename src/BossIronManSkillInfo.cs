/*
 * Data for one skill of this boss; the enum value picks the registered attack.
 */
using System;

public enum BossIronManSkill
{
    Attack,
    ThrowRocket,

    TriggerMinion,

    Teleport,
}

[Serializable]
public class BossIronManSkillInfo : BossSkillInfo
{
    public BossIronManSkill type;

    public override int GetSkillType()
    {
        return (int)type;
    }
}
