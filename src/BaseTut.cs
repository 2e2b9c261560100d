/*
 * Base for a tutorial prompt whose completion is stored for each tutorial type through
 * PlayerPrefsManager. ShowTut binds a learner by pointing the learner's OnLearningCompleted at
 * HandleOnLearningCompleted. If autoHide is set, it completes the tutorial itself after a realtime
 * delay. When the reported type matches, the handler deactivates the object, records completion,
 * runs the stored callback and unbinds the learner.
 */
using System;
using System.Collections;
using UnityEngine;

public class BaseTut : MonoBehaviour, ITutor
{
    public TUT_TYPE tutType;
    Action onCompletedTut;
    int completedStatus;
    string prefx = "TUT_";

    public int CompletedStatus {
        get {
            // The getter reads the stored value rather than the field. The key is the prefix
            // followed by the enum's name.
            return PlayerPrefsManager.GetInt(prefx + tutType, 0);
        }
        set {
            completedStatus = value;
            PlayerPrefsManager.SetInt(prefx + tutType, value);
        }
    }

    public Action OnCompletedTut
    {
        get
        {
            return onCompletedTut;
        }

        set
        {
            onCompletedTut = value;
        }
    }
    public bool autoHide;
    [ConditionalHide("autoHide", true)]
    public float intervalAutoHide = 5f;
    [HideInInspector]
    public bool isSingleTut = true;


    protected ITutLearner tutLearner;

    private void Awake()
    {
        // Writes the stored value back through the setter, which keeps the field in step with
        // storage. A key that does not exist yet is written as 0.
        CompletedStatus = PlayerPrefsManager.GetInt(prefx + tutType, 0);
    }

    void Update()
    {

    }

    private void OnDisable()
    {
        // Deactivating the object, which HideTut does, cancels any auto-hide wait still pending.
        StopAllCoroutines();
    }

    public virtual void ShowTut(ITutLearner tutLearner, Action OnCompletedTut = null)
    {
        StartCoroutine(_ShowTut(tutLearner, OnCompletedTut));
    }

    IEnumerator _ShowTut(ITutLearner tutLearner, Action OnCompletedTut = null)
    {
        if (tutLearner == null)
        {
            yield break;
        }

        if (OnCompletedTut != null )
        {
            this.OnCompletedTut = OnCompletedTut;
        }

        if (tutLearner != null)
        {
            this.tutLearner = tutLearner;
        }
        // This is an assignment, not +=, so it replaces any handler the learner already had.
        tutLearner.OnLearningCompleted = HandleOnLearningCompleted;
        if (!autoHide)
        {
            yield break;
        }
        // The wait uses realtime, so a zero time scale does not stall auto-hide. Afterwards the
        // learner reports completion as if the player had finished.
        yield return new WaitForSecondsRealtime(intervalAutoHide);

        tutLearner.FireOnLearningCompleted(tutType);

    }

    protected virtual void HideTut()
    {
        this.gameObject.SetActive(false);
    }

    protected virtual void HandleOnLearningCompleted(ITutLearner tutLearner, TUT_TYPE tutType)
    {
        // A learner can report other types, and only a matching type ends this tutorial.
        if (tutType != this.tutType)
        {
            return;
        }
        HideTut();
        if (isSingleTut)
        {
            // When isSingleTut is off, nothing is stored here.
            CompletedStatus = 1;
        }
        if (OnCompletedTut != null)
        {
            OnCompletedTut();
        }
        // Unbinds the learner so later reports no longer reach this tutorial.
        tutLearner.OnLearningCompleted = null;
        tutLearner = null;
    }
}
