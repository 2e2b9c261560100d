using UnityEngine;

/// <summary>
/// The main menu screen; tells the map areas when it becomes visible or hidden. The back button
/// asks to quit (ExitMenu).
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

    public override void OnBackPressed()
    {
        ExitMenu.Show();
    }
}
