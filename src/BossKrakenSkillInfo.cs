/*
 * Data for one skill of this boss; the attack enum's integer value becomes the key for the
 * registered attack.
 */
using System;

public enum BossKrakenAttackType
{
    BossLightningAttack,
    BossWaterSpoutAttack,
    BossShootPathAttack,
    BossWaterDropAttack,
    BossBubblingSphereAttack,
}

[Serializable]
public class BossKrakenSkillInfo : BossSkillInfo
{
    public BossKrakenAttackType type;

    public override int GetSkillType()
    {
        return (int)type;
    }
}
