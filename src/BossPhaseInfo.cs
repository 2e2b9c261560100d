/*
 * Base for one boss phase: a health ratio threshold plus the skills available in it.
 */
using System;

[Serializable]
public abstract class BossPhaseInfo
{
    public float phaseHealthPercentage;

    protected bool IsSorted;

    public abstract BossSkillInfo[] GetSkillInfos();
}
