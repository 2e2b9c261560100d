using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base type for stacked menus; subclasses get visibility callbacks when menus above them open or
/// close.
/// </summary>
public abstract class Menu : MonoBehaviour
{
    protected BaseMenuTransition menuTransition;

    [Tooltip("Destroy the Game Object when menu is closed (reduces memory usage)")]
    public bool DestroyWhenClosed = true;

    [Tooltip("Disable menus that are under this one in the stack")]
    public bool DisableMenusUnderneath = true;

    public abstract void OnMenuBecameVisible();

    public abstract void OnMenuBecameInvisible();

    // Called when a user hits the back button on the device
    public abstract void OnBackPressed();
}
