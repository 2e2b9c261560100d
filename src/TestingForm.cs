/*
 * Serializable test settings. Each form has an active flag and a level, and each subclass adds the
 * enum type it tests. The grenade and attribute forms also carry a weapon name.
 */
using System;

[Serializable]
public class TestingForm
{
    public bool IsActive;
    public int Level;
}

[Serializable]
public class GrenadeTestingForm : TestingForm
{
    public string WeaponName;
    public ITEM_TYPE type;
}

[Serializable]
public class WeaponTestingForm : TestingForm
{
    public WEAPON_TYPE type;
}

[Serializable]
public class BonusAttributeTestingForm : TestingForm
{
    public BONUS_ATTRIBUTE_TYPE type;
}

[Serializable]
public class AttributeTestingForm : TestingForm
{
    public ATTRIBUTE_TYPE type;
    public string WeaponName = "WeaponName";
}

[Serializable]
public class EnergyTestingForm : TestingForm
{
    public BONUS_ATTRIBUTE_TYPE type;
}
