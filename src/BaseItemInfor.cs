using System;

/// <summary>
/// An item's (grenade's) stats at one level.
/// </summary>
[Serializable]
public class BaseItemInfor : BaseInfor
{
    public ITEM_TYPE type;
}
