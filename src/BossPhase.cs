/*
 * Picks the attack a boss uses, based on its health ratio and a random roll. Subclasses provide
 * the phase table; attacks are registered by integer skill type through AddAttackMethod.
 * PrepareSkillInfos then copies each registered attack onto every skill entry, and it must run
 * after all registrations. GetAttackMethod reads those copied attacks and returns one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BossPhase : MonoBehaviour
{
    protected bool IsSorted;
    
    protected Dictionary<int, Action> bossAttackMethodGroups = new Dictionary<int, Action>();

    public abstract BossPhaseInfo[] GetBossPhaseInfos();

    public Action GetAttackMethod(float health, float maxHealth)
    {
        // If maxHealth is 0 the ratio is infinite or NaN, so no phase passes the test below and
        // phase 0 is used.
        float currentHealthPercentage = health / maxHealth;

        var phaseInfors = GetBossPhaseInfos();
        // Phase 0 is the fallback when no threshold matches. An empty phase array throws here.
        var skillInfos = phaseInfors[0].GetSkillInfos();

        foreach (var phaseInfor in phaseInfors)
        {
            // The first phase whose threshold is at or above the ratio wins, so phases should be
            // ordered by ascending threshold.
            if (currentHealthPercentage <= phaseInfor.phaseHealthPercentage)
            {
                skillInfos = phaseInfor.GetSkillInfos();
                break;
            }
        }

        // The roll is compared with each chance as a cumulative threshold. For example, with
        // chances 0.3 and 1.0, a roll of 0.5 picks the second skill. If no chance covers the roll,
        // the first skill is used.
        float randomPool = UnityEngine.Random.Range(0f, 1f);
        var skillAttackMethod = skillInfos[0].attackMethod;
        foreach (var skillInfor in skillInfos)
        {
            if (randomPool <= skillInfor.chance)
            {
                skillAttackMethod = skillInfor.attackMethod;
                break;
            }
        }

        return skillAttackMethod;
    }

    public void AddAttackMethod(int type, Action method)
    {
        // For a duplicate type, the first method registered is kept and later ones are ignored.
        if (bossAttackMethodGroups.ContainsKey(type))
        {
            return;
        }

        bossAttackMethodGroups.Add(type, method);
    }

    public void PrepareSkillInfos()
    {
        var phaseInfors = GetBossPhaseInfos();

        foreach (var phaseInfor in phaseInfors)
        {
            var skillInfos = phaseInfor.GetSkillInfos();
            foreach (var skillInfo in skillInfos)
            {
                // Throws KeyNotFoundException if any skill's type has no registered attack.
                skillInfo.attackMethod = bossAttackMethodGroups[skillInfo.GetSkillType()];
            }
        }
    }
}
