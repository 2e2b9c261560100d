using UnityEngine;

/// <summary>
/// Single-instance menu. Its object sits active in the scene: Awake registers it as Instance and
/// it opens itself on its first frame. Open raises Event_MenuOpened; Close hides the menu, or
/// destroys it when DestroyWhenClosed is set.
/// </summary>
public abstract class Menu<T> : Menu where T : Menu<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
        menuTransition = GetComponent<BaseMenuTransition>();
    }

    protected virtual void Start()
    {
        Open();
    }

    /// <summary>
    /// The device's back button goes to the dialog open on top, else to this menu.
    /// </summary>
    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Dialog.Top != null)
            {
                Dialog.Top.OnBackPressed();
            }
            else
            {
                OnBackPressed();
            }
        }
    }

    protected virtual void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public static void Open()
    {
        T menu = Instance;
        menu.gameObject.SetActive(true);
        if (menu.menuTransition != null)
        {
            menu.menuTransition.Show();
        }
        menu.OnMenuBecameVisible();
        EventManager.Instance.TriggerEvent(new Event_MenuOpened { menu = menu });
    }

    public static void Close()
    {
        T menu = Instance;
        menu.OnMenuBecameInvisible();
        if (menu.menuTransition != null)
        {
            menu.menuTransition.Hide(menu.FinishClose);
        }
        else
        {
            menu.FinishClose();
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

    public override void OnBackPressed()
    {
        Close();
    }
}
