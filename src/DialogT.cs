using UnityEngine;

/// <summary>
/// Single-instance dialog. Its object sits active in the scene: Awake registers it as Instance and
/// hides it until Open. Close hides it again, or destroys it when DestroyWhenClosed is set, after
/// which it cannot be opened again in that scene.
/// </summary>
public abstract class Dialog<T> : Dialog where T : Dialog<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
        menuTransition = GetComponent<BaseMenuTransition>();
        gameObject.SetActive(false);
    }

    protected virtual void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Shows the dialog on top, plays its transition if it has one and raises Event_DialogOpened.
    /// </summary>
    public static void Open()
    {
        T dialog = Instance;
        dialog.gameObject.SetActive(true);
        opened.Remove(dialog);
        opened.Add(dialog);
        if (dialog.menuTransition != null)
        {
            dialog.menuTransition.Show();
        }
        dialog.OnDialogBecameVisible();
        EventManager.Instance.TriggerEvent(new Event_DialogOpened { dialog = dialog });
    }

    /// <summary>
    /// Hides the dialog once its transition (if any) has played out.
    /// </summary>
    public static void Close()
    {
        T dialog = Instance;
        if (dialog.menuTransition != null)
        {
            dialog.menuTransition.Hide(dialog.FinishClose);
        }
        else
        {
            dialog.FinishClose();
        }
    }

    public static void Show()
    {
        Open();
    }

    public static void Hide()
    {
        Close();
    }

    private void FinishClose()
    {
        if (DestroyWhenClosed)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public override void OnDialogBecameVisible()
    {
    }

    public override void OnBackPressed()
    {
        Close();
    }
}
