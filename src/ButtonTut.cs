/*
 * A tutorial that places a fake button over a real one and finishes when the real button is
 * clicked. On enable it hides itself if it is already completed. Otherwise, after 0.2 s of
 * unscaled time, it listens to the button, acts as its own learner and moves the fake button onto
 * it. Clicks on the fake button are forwarded to the real button, and the real button's click
 * raises completion for this tutType.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ButtonTut : AbstractTutSelfLearner
{
    public Button button;

    public Button fakeButton;

    protected void OnEnable()
    {
        // A status of 1 means the tutorial was already completed, so the prompt hides at once.
        if (CompletedStatus == 1) { HideTut(); return; }
        StartCoroutine(Execute(0.2f));
    }

    IEnumerator Execute(float delayTime)
    {
        yield return new WaitForSecondsRealtime(delayTime);
        if (button == null)
        {
            yield break;
        }

        button.onClick.AddListener(HandleOnClickedButton);
        tutLearner = this;
        ShowTut(tutLearner);
        fakeButton.onClick.AddListener(ForwardOnClickedEvent);
    }

    public override void ShowTut(ITutLearner tutLearner, Action OnCompletedTut = null)
    {
        base.ShowTut(tutLearner, OnCompletedTut);
        fakeButton.transform.position = button.transform.position;
    }

    private void ForwardOnClickedEvent()
    {
        if (button == null)
        {
            return;
        }
        // Select and OnSelect put the real button in its selected state before its click listeners
        // run, and those listeners include HandleOnClickedButton.
        button.Select();
        button.OnSelect(null);
        button.onClick.Invoke();
    }

    private void HandleOnClickedButton()
    {
        if (OnLearningCompleted == null)
        {
            return;
        }
        OnLearningCompleted(this, tutType);
    }

    protected void OnDisable()
    {
        if (button == null)
        {
            return;
        }
        // These removals pair with the adds in Execute, so re-enabling the object does not stack
        // duplicate listeners.
        button.onClick.RemoveListener(HandleOnClickedButton);
        if (fakeButton != null)
        {
            fakeButton.onClick.RemoveListener(ForwardOnClickedEvent);
        }
        if (tutLearner == null || tutLearner.OnLearningCompleted == null)
        {
            return;
        }
        tutLearner.OnLearningCompleted = null;
    }
}
