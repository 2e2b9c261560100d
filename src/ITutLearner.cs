using System;

/// <summary>
/// Whoever learns a tutorial: the tutorial sets OnLearningCompleted, and the learner fires it with
/// the tutorial type once it has done what was taught.
/// </summary>
public interface ITutLearner
{
    Action<ITutLearner, TUT_TYPE> OnLearningCompleted { get; set; }

    void FireOnLearningCompleted(TUT_TYPE type);
}
