/*
 * Upgrader for attribute records whose costs scale linearly with level.
 */
using UnityEngine;

public abstract class BaseAttributeUpgrader<T> : BaseUpgrader<T> where T : BaseAttributeInfor
{
    public ATTRIBUTE_TYPE type;

    protected override T GetUpgradeInfor(T t, int level)
    {
        t = base.GetUpgradeInfor(t, level);
        // The cost is truncated to an int, so base gold 100 at level 2 with multiplier 1.5 gives
        // 450.
        t.Cost.gold = (int) ((baseCost.gold) * (level + 1) * multiplierCostForGold);
        t.Cost.ruby = (int) ((baseCost.ruby) * (level + 1) * multiplierCostForRuby);
        t.type = type;
        return t;
    }
}
