/*
 * A tutorial that acts as its own learner: when a completion handler is set, it raises
 * OnLearningCompleted with itself and the given type.
 */
using System;
using UnityEngine;

public class AbstractTutSelfLearner : BaseTut, ITutLearner
{
    public Action<ITutLearner, TUT_TYPE> OnLearningCompleted { get; set; }

    public void FireOnLearningCompleted(TUT_TYPE type) {
        if (OnLearningCompleted != null) {
            OnLearningCompleted(this, type);
        }
    }
}
