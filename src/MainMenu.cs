using UnityEngine;

/// <summary>
/// The main menu screen; tells the map areas when it becomes visible or hidden.
/// </summary>
public class MainMenu : Menu<MainMenu>
{
    public override void OnMenuBecameVisible()
    {
        EventManager.Instance.TriggerEvent(new OnMainMenuVisible());
    }

    public override void OnMenuBecameInvisible()
    {
        EventManager.Instance.TriggerEvent(new OnMainMenuInvisible());
    }
}
