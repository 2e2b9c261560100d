/*
 * Shows a tutorial on the player controller at start unless it is already completed, and hides it
 * a set delay after its own tutorial type is learned.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerTouchTut : BaseTut
{
    public float delayHideTut = 2;

    void Start()
    {
        if (CompletedStatus == 1) { HideTut(); return; }
        ShowTut(Finder.Instance.playerController, null);
    }

    private void OnDestroy()
    {
        CancelInvoke();
    }

    protected override void HandleOnLearningCompleted(ITutLearner tutLearner, TUT_TYPE tutType)
    {
        if (tutType != this.tutType) return;

        // OnDestroy cancels this pending call if the object is destroyed first.
        Invoke("HideTut", delayHideTut);
        if (isSingleTut) CompletedStatus = 1;
        OnCompletedTut?.Invoke();

        tutLearner.OnLearningCompleted = null;
        tutLearner = null;
    }
}
