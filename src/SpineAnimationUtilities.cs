using System;
using Spine;
using Spine.Unity;

/// <summary>
/// Spine playback shortcuts.
/// </summary>
public static class SpineAnimationUtilities
{
    /// <summary>
    /// Plays the animation on track 0, replacing what that track played; onComplete runs when the
    /// animation completes (for a looping one, at the end of every loop).
    /// </summary>
    public static void PlayAnimation(SkeletonAnimation skeletonAnimation, string animationName, bool loop, Action onComplete = null)
    {
        TrackEntry entry = skeletonAnimation.AnimationState.SetAnimation(0, animationName, loop);
        if (onComplete != null)
        {
            entry.Complete += delegate { onComplete(); };
        }
    }
}
