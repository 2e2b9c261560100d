using UnityEngine;

/// <summary>
/// Upgrader of a bonus attribute (barrier, vision items): health, shield and reload bonuses
/// compound once per level and the cost grows linearly.
/// </summary>
public abstract class BaseBonusAttributeUpgrader : BaseUpgrader<BaseBonusAttributeInfor>
{
    [Header("Bonus Attribute")]
    public BONUS_ATTRIBUTE_TYPE type;
    public POWER_UP_UNIQUE uniqueType;
    public DisplaySprites displaySprites;

    [Header("Bonus")]
    public float baseBonusHealth;
    public float increasingBonusHealth = 0.1f;
    public float baseBonusShield;
    public float increasingBonusShield = 0.1f;
    public float baseDecreasingReloadingPercent;
    public float increasingDecreasingReloadingPercent = 0.1f;

    protected override BaseBonusAttributeInfor GetUpgradeInfor(BaseBonusAttributeInfor t, int level)
    {
        t = base.GetUpgradeInfor(t, level);
        if (t == null) return null;

        t.Cost.gold = (int) (baseCost.gold * (level + 1) * multiplierCostForGold);
        t.Cost.ruby = (int) (baseCost.ruby * (level + 1) * multiplierCostForRuby);
        t.type = type;
        t.uniqueType = uniqueType;
        t.displaySprites = displaySprites;
        t.bonusHealth = GetUpgradeValueByRate(baseBonusHealth, increasingBonusHealth, level);
        t.bonusShield = GetUpgradeValueByRate(baseBonusShield, increasingBonusShield, level);
        t.decreasingReloadingPercent = GetUpgradeValueByRate(baseDecreasingReloadingPercent, increasingDecreasingReloadingPercent, level);
        return t;
    }
}
