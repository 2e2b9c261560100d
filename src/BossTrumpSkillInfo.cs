/*
 * Data for one skill of this boss; its throwing type becomes the integer attack key.
 */
using System;

public enum BossTrumpSkill
{
    Throwing1,
    Throwing2,
    Throwing3,
}

[Serializable]
public class BossTrumpSkillInfo : BossSkillInfo
{
    public BossTrumpSkill type;

    public override int GetSkillType()
    {
        return (int)type;
    }
}
