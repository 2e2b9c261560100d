using System;

/// <summary>
/// A tutorial that can be shown to a learner, with a callback once it is learned.
/// </summary>
public interface ITutor
{
    void ShowTut(ITutLearner tutLearner, Action OnCompletedTut = null);
}
