/*
 * Drives a clickable dialog box through typing, full-text and completed states. The first click
 * skips the tele-type reveal, and the next click reports completion through OnDialogCompleted.
 * Listeners are added on enable and removed on disable, so each activation starts over in the
 * typing or full-text state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

enum DIALOG_STATE {
    TYPING, FULL_TEXT, COMPLETED, NONE
}

public class DialogScript : MonoBehaviour {

    public Button button;
    public Action<DialogScript> OnDialogCompleted;
    public TextMeshProUGUI txtDialog;

    TeleTypeEffect teleType;

    DIALOG_STATE dialogState;

    public void SetMessage(string msg) {
        if (txtDialog != null) {
            txtDialog.text = msg;
        }
    }

    /// <summary>
    /// The state is TYPING while a tele-type effect reveals the text, until its first-finish event
    /// moves it to FULL_TEXT; text without the effect is full at once.
    /// </summary>
    void OnEnable () {
        button.onClick.AddListener(OnDialogClicked);
        dialogState = DIALOG_STATE.FULL_TEXT;

        if (txtDialog == null) {
            return;
        }

        teleType = txtDialog.GetComponent<TeleTypeEffect>();

        if (teleType) {
            dialogState = DIALOG_STATE.TYPING;
            teleType.OnFirstTimeFinished += OnFirstTimeFinished;
        }
    }

    private void OnFirstTimeFinished(TeleTypeEffect teleTypeEffect) {
        dialogState = DIALOG_STATE.FULL_TEXT;
    }

    /// <summary>
    /// A click in the COMPLETED or NONE state does nothing, so completion fires once per
    /// activation.
    /// </summary>
    void OnDialogClicked() {
        if (dialogState == DIALOG_STATE.TYPING) {
            //Force Finished its typing
            TeleTypeEffect teleType = txtDialog.GetComponent<TeleTypeEffect>();
            if (teleType) {
                teleType.ForceFinish();
            }
            // Set directly rather than waiting for OnFirstTimeFinished, so the next click
            // completes the dialog.
            dialogState = DIALOG_STATE.FULL_TEXT;
        } else if (dialogState == DIALOG_STATE.FULL_TEXT) {
            dialogState = DIALOG_STATE.COMPLETED;
            OnDialogCompleted?.Invoke(this);
        }
    }

    void OnDisable () {
        // Clears every onClick listener on the button, including any added elsewhere, not just
        // OnDialogClicked.
        button.onClick.RemoveAllListeners();

        if (teleType) {
            teleType.OnFirstTimeFinished -= OnFirstTimeFinished;
        }
    }

}
