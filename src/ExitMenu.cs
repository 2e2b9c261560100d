/*
 * Exit dialog that lets the player rate the app in the store or quit, logging analytics events
 * when it opens and when rate is clicked.
 */
using UnityEngine;
using UnityEngine.UI;


public class ExitMenu : Dialog<ExitMenu>
{
    public Button buttonRate;
    public Button buttonQuit;
    void Start()
    {
        // Either button may be left unassigned; only assigned ones get a handler.
        if (buttonRate != null)
        {
            buttonRate.onClick.AddListener(Rate);
        }
        if (buttonQuit != null)
        {
            buttonQuit.onClick.AddListener(Quit);
        }
    }

    /// <summary>
    /// Hides the inherited static Show so opening also logs the exit event.
    /// </summary>
    public new static void Show()
    {
        Open();
        OneTracker.Instance.TriggerEvent(FireBaseEvent.EVENT_EXIT);
    }

    public new static void Hide()
    {
        Close();
    }

    public void Quit()
    {
        Close();
        Application.Quit();
    }
    void Rate()
    {
        OneTracker.Instance.TriggerEvent(FireBaseEvent.EVENT_EXIT_RATE_CLICK);
        // Opens the store page built from this app's own identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
        Close();
    }

}
