using System;
using UnityEngine;

/// <summary>
/// Optional show/hide animation for a menu or dialog, found on the same object. Without one, menus
/// and dialogs appear and disappear at once.
/// </summary>
public abstract class BaseMenuTransition : MonoBehaviour
{
    public abstract void Show();

    /// <summary>
    /// Must call onHidden once the hide animation has finished.
    /// </summary>
    public abstract void Hide(Action onHidden);
}
