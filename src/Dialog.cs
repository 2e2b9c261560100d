using UnityEngine;

/// <summary>
/// Base type for dialogs; subclasses must react to becoming visible and to the back button.
/// </summary>
public abstract class Dialog : MonoBehaviour
{
    protected BaseMenuTransition menuTransition;

    [Tooltip("Destroy the Game Object when dialog is closed (reduces memory usage)")]
    public bool DestroyWhenClosed = true;

    public abstract void OnDialogBecameVisible();
    public abstract void OnBackPressed();
}
