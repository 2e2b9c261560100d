using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base type for dialogs; subclasses must react to becoming visible and to the back button.
/// </summary>
public abstract class Dialog : MonoBehaviour
{
    protected BaseMenuTransition menuTransition;

    [Tooltip("Destroy the Game Object when dialog is closed (reduces memory usage)")]
    public bool DestroyWhenClosed = true;

    // Opened dialogs in order; the last one still open is on top.
    protected static readonly List<Dialog> opened = new List<Dialog>();

    /// <summary>The dialog open on top (the last opened that is still open), or null.</summary>
    public static Dialog Top
    {
        get
        {
            opened.RemoveAll(d => d == null || !d.gameObject.activeSelf);
            return opened.Count > 0 ? opened[opened.Count - 1] : null;
        }
    }

    public abstract void OnDialogBecameVisible();
    public abstract void OnBackPressed();
}
