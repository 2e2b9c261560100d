/*
 * Plays the "dialog_arrow" animation on this object's Animator each time the linked teletype
 * effect raises its first-time-finished event, subscribing only while enabled.
 */
using UnityEngine;

public class DialogArrowScript : MonoBehaviour
{
    public TeleTypeEffect teleTypeEffect;

    private void OnEnable() {
        teleTypeEffect.OnFirstTimeFinished += OnFirstTimeFinished;
    }

    private void OnDisable() {
        teleTypeEffect.OnFirstTimeFinished -= OnFirstTimeFinished;
    }

    private void OnFirstTimeFinished(TeleTypeEffect teleTypeEffect)
    {
        GetComponent<Animator>().Play("dialog_arrow");
    }
}
