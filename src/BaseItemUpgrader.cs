using UnityEngine;

/// <summary>
/// Item (grenade) upgrader: the cost grows linearly per level. Grenade levels are saved under their ItemLevelSaveKey, other items under type +
/// "ITEM_LEVEL_KEY", the keys QuestUpgradeItem reads.
/// </summary>
public class BaseItemUpgrader<T> : BaseUpgrader<T> where T : BaseItemInfor, new()
{
    [Header("Item")]
    public ITEM_TYPE type;

    public override T GetInfor(int level)
    {
        return GetUpgradeInfor(new T(), level);
    }

    protected override T GetUpgradeInfor(T t, int level)
    {
        t = base.GetUpgradeInfor(t, level);
        if (t == null) return null;

        t.Cost.gold = (int) (baseCost.gold * (level + 1) * multiplierCostForGold);
        t.Cost.ruby = (int) (baseCost.ruby * (level + 1) * multiplierCostForRuby);
        t.type = type;
        return t;
    }

    protected override void InitKeys()
    {
        switch (type)
        {
            case ITEM_TYPE.NORMAL_GRENADE:
                levelKey = ItemLevelSaveKey.NOR_GRE_LEVEL.ToString();
                break;
            case ITEM_TYPE.ICE_GRENADE:
                levelKey = ItemLevelSaveKey.ICE_GRE_LEVEL.ToString();
                break;
            case ITEM_TYPE.FIRE_GRENADE:
                levelKey = ItemLevelSaveKey.FIRE_GRE_LEVEL.ToString();
                break;
            default:
                levelKey = type + "ITEM_LEVEL_KEY";
                break;
        }
        unlocKey = type + "_ITEM_UNLOCK";
    }
}
