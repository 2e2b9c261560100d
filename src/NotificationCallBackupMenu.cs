/*
 * Opens the dialog and schedules it to close itself three seconds later through Invoke.
 */
using UnityEngine;

public class NotificationCallBackupMenu : Dialog<NotificationCallBackupMenu>
{
    public static void Show()
    {
        Open();
        Instance.HideMenu();
    }

    void HideMenu()
    {
        Invoke("Hide", 3);
    }

    public void Hide()
    {
        Close();
    }
}
