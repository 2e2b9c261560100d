/*
 * Shows a rating prompt whose buttons report the outcome to a callback that Show stores on the
 * shared Instance. The rate button logs a click, opens this app's store page and passes true,
 * while the close button passes false through Hide; both paths then call Close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RateMenu : Dialog<RateMenu> {

    public Button buttonRate;
    public Button buttonClose;
    /// <summary>
    /// Hide and Rate read this from Instance, so Show must set it first or no callback fires.
    /// </summary>
    UnityAction<bool> OnMenuClosed;

    public RateMenu() { }

    void Start()
    {
        if (buttonRate != null) {
            buttonRate.onClick.AddListener (Rate);
        }
        if (buttonClose != null) {
            buttonClose.onClick.AddListener (Hide);
        }
    }

    public static void Show(UnityAction<bool> OnMenuClosed)
    {
        Open();
        Instance.OnMenuClosed = OnMenuClosed;
        OneTracker.Instance.TriggerEvent (FireBaseEvent.EVENT_RATE);
    }

    public void Hide()
    {
        if (Instance.OnMenuClosed != null) {
            Instance.OnMenuClosed.Invoke (false);
        }
        Close ();
    }

    void Rate()
    {
        OneTracker.Instance.TriggerEvent (FireBaseEvent.EVENT_RATE_MENU_CLICK);
        Application.OpenURL("market://details?id=" + Application.identifier);
        if (Instance.OnMenuClosed != null) {
            Instance.OnMenuClosed.Invoke (true);
        }
        Close();
    }

    /// <summary>
    /// Left empty, so the back button does not dismiss this dialog.
    /// </summary>
    public override void OnBackPressed() { }

}
