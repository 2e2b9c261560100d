using System;

/// <summary>
/// One phase of a boss: up to its health fraction, that boss's skill infos by ascending chance.
/// </summary>
[Serializable]
public class BossPhaseOf<T> : BossPhaseInfo where T : BossSkillInfo
{
    public T[] skills;

    public override BossSkillInfo[] GetSkillInfos()
    {
        return skills;
    }
}
