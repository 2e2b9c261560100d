/*
 * Shows one DialogScript with a message, hides it when the dialog reports completion, and then
 * passes the dialog to the callback from the latest ShowDialog call.
 */
using System;
using UnityEngine;

public class DialogController : InstanceManager<DialogController> {

    public DialogScript dialog;

    public Action<DialogScript> OnDialogBecameInvisible;

    public void ShowDialog(string message, Action<DialogScript> OnDialogBecameInvisible = null)
    {
        // When the dialog is already visible, its message and completion hook stay as they are,
        // but the callback below is still replaced.
        if (!dialog.gameObject.activeInHierarchy) {
            dialog.gameObject.SetActive(true);
            dialog.SetMessage(message);
            dialog.OnDialogCompleted = OnDialogCompleted;
        }

        this.OnDialogBecameInvisible = OnDialogBecameInvisible;
    }

    private void OnDialogCompleted (DialogScript dialogScript) {
        if (dialog.gameObject.activeInHierarchy) {
            dialog.gameObject.SetActive(false);
        }
        OnDialogBecameInvisible?.Invoke(dialog);
    }
}
