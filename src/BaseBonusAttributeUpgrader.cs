using UnityEngine;

/// <summary>
/// Upgrader of a bonus attribute (barrier, vision items): the cost grows linearly per level.
/// </summary>
public abstract class BaseBonusAttributeUpgrader : BaseUpgrader<BaseBonusAttributeInfor>
{
    [Header("Bonus Attribute")]
    public BONUS_ATTRIBUTE_TYPE type;

    protected override BaseBonusAttributeInfor GetUpgradeInfor(BaseBonusAttributeInfor t, int level)
    {
        t = base.GetUpgradeInfor(t, level);
        if (t == null) return null;

        t.Cost.gold = (int) (baseCost.gold * (level + 1) * multiplierCostForGold);
        t.Cost.ruby = (int) (baseCost.ruby * (level + 1) * multiplierCostForRuby);
        t.type = type;
        return t;
    }
}
