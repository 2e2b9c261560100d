/*
 * Builds barrier records after the inherited fields are filled, choosing the prefab from a table
 * of levels. The save keys begin with the string form of type, so each type is stored separately.
 */
using UnityEngine;

public class BarrierUpgrader : BaseBonusAttributeUpgrader
{
    [Reorderable]
    public BarrierLevelInfor[] barrierLevelInfors;

    public override BaseBonusAttributeInfor GetInfor(int level)
    {
        return GetUpgradeInfor(new BarrierInfor(), level);
    }

    protected override BaseBonusAttributeInfor GetUpgradeInfor(BaseBonusAttributeInfor t, int level)
    {
        t = base.GetUpgradeInfor(t, level);

        for (int i = 0; i < barrierLevelInfors.Length; i++)
        {
            if (barrierLevelInfors[i].level == level)
            {
                ((BarrierInfor) t).barrierPrefab = barrierLevelInfors[i].barrierPrefab;
                break;
            }
        }
        
        // This runs when no entry matches or the matched prefab is null: level 0 or below takes
        // the first entry and higher levels take the last, so entries for levels 1, 3 and 5 give
        // level 4 the level 5 prefab.
        if (((BarrierInfor) t).barrierPrefab == null && barrierLevelInfors.Length > 0)
        {
            if (level <= 0) ((BarrierInfor) t).barrierPrefab = barrierLevelInfors[0].barrierPrefab;
            else ((BarrierInfor) t).barrierPrefab = barrierLevelInfors[barrierLevelInfors.Length - 1].barrierPrefab;
        }

        return t;
    }

    protected override void InitKeys()
    {
        levelKey = type + "_BARRIER_LEVEL";
        unlocKey = type + "_BARRIER_UNLOCK";
    }
}
