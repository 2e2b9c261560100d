using System;

/// <summary>
/// Upgrader of a weapon with only the common stats; its level is saved under the weapon's
/// WeaponLevelSaveKey, or under type + "GUN_LEVEL_KEY" for a weapon without one.
/// </summary>
public class GeneralWeaponUpgrader : BaseWeaponUpgrader<BaseWeaponInfor>
{
    public override BaseWeaponInfor GetInfor(int level)
    {
        return GetUpgradeInfor(new BaseWeaponInfor(), level);
    }

    protected override void InitKeys()
    {
        // The same keys QuestUpgradeWeapon reads, so the quests follow these levels.
        WeaponLevelSaveKey saveKey;
        if (type == WEAPON_TYPE.BLADE)
        {
            levelKey = WeaponLevelSaveKey.BLAKE_KEY.ToString();
        }
        else if (Enum.TryParse(type + "_LEVEL", out saveKey))
        {
            levelKey = saveKey.ToString();
        }
        else
        {
            levelKey = type + "GUN_LEVEL_KEY";
        }
        unlocKey = type + "_UNLOCK";
    }
}
