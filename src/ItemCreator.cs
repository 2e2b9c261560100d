using UnityEngine;

/// <summary>
/// Holds an item prefab (ability, power) and its upgrader
/// </summary>
class ItemCreator
{
    public GameObject itemPrefab;
    public BaseItemUpgrader<BaseItemInfor> itemUpgrader;

    /// <summary>
    /// The grenadePrefab argument is stored as itemPrefab for any item, not only grenades.
    /// </summary>
    public ItemCreator(GameObject grenadePrefab, BaseItemUpgrader<BaseItemInfor> itemUpgrader)
    {
        this.itemPrefab = grenadePrefab;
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
