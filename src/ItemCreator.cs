using UnityEngine;

/// <summary>
/// Holds an item prefab (ability, power) and its upgrader
/// </summary>
class ItemCreator
{
    public GameObject itemPrefab;
    public BaseItemUpgrader<BaseItemInfor> itemUpgrader;

    public ItemCreator(GameObject itemPrefab, BaseItemUpgrader<BaseItemInfor> itemUpgrader)
    {
        this.itemPrefab = itemPrefab;
        this.itemUpgrader = itemUpgrader;
    }

    /// <summary>
    /// Negative level, the default -1 included, returns current-level info; zero or higher requests
    /// that specific level.
    /// </summary>
    public BaseItemInfor GetItemInfor(int level = -1)
    {
        BaseItemInfor result = null;

        //Infor of current level or of another level
        if (level < 0)
        {
            result = itemUpgrader.GetCurrentInfor();
        }
        else
        {
            result = itemUpgrader.GetInfor(level);
        }

        return result;
    }
}
