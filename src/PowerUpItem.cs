using UnityEngine;

/// <summary>
/// Base of the items that give the player something when used; by default it takes the
/// manager's common settings.
/// </summary>
public class PowerUpItem : MonoBehaviour, IOverrideable
{
    public bool overrideCommonSettings;

    public bool OverrideCommonSettings
    {
        get { return overrideCommonSettings; }
        set { overrideCommonSettings = value; }
    }

    /// <summary>
    /// Gives the item's effect; the base item gives nothing.
    /// </summary>
    public virtual void Use()
    {
    }
}
