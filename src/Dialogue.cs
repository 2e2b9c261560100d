/*
 * A dialogue step dismissed by a tap: the screen button hides this object, then passes the
 * dialogue itself to the OnDialogueCompleted listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Dialogue : MonoBehaviour
{
    public Button screenButton;

    public Action<Dialogue> OnDialogueCompleted;

    private void Awake()
    {
        screenButton.onClick.AddListener(OnTouchDialog);
    }

    private void OnTouchDialog()
    {
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
        if (OnDialogueCompleted != null)
        {
            OnDialogueCompleted(this);
        }
    }
}
