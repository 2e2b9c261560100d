/*
 * Plain payloads that carry a type and level alongside a result slot. The weapon reference holds a
 * GameObject, and the attribute-based references hold an untyped object.
 */
using UnityEngine;

public class WeaponTestingMessageReference
{
    public WEAPON_TYPE type;
    public int level;

    public GameObject weaponResult;
};

public class AttributeTestingMessageReference
{
    public int level;

    public object result;
}

public class BonusAttributeTestingMessageReference : AttributeTestingMessageReference
{
    public BONUS_ATTRIBUTE_TYPE type;
}

public class ItemVisionTestingMessageReference : AttributeTestingMessageReference
{
    public BONUS_ATTRIBUTE_TYPE type;
}
