/*
 * Plays lock-stage Spine animations once on track 1 of a SkeletonGraphic and returns their length
 * in seconds, scaled by the state's TimeScale. IsActive is set by the idle-active and non-active
 * plays, and PlayRandomIdle chooses between them based on it. PlayActiveAnimation leaves IsActive
 * unchanged.
 */
using Spine.Unity;
using UnityEngine;

public class StageLockAnimation : MonoBehaviour
{
    [SpineAnimation]
    public string animationActive;
    [SpineAnimation]
    public string animationNonActive;
    [SpineAnimation]
    public string animationIdleActive;

    private SkeletonGraphic lockAnimation;

    /// <summary>
    /// Stays false until PlayIdleActiveAnimation runs.
    /// </summary>
    bool IsActive;
    private void Awake()
    {
        lockAnimation = gameObject.GetComponent<SkeletonGraphic>();
    }

    float PlayAnimation(string animationName)
    {
        var animationState = lockAnimation.AnimationState;
        var trackEntry = animationState.SetAnimation(1, animationName, false);

        // Example: AnimationEnd 1.5 with TimeScale 2 returns 0.75.
        return trackEntry.AnimationEnd / animationState.TimeScale;
    }

    public float PlayActiveAnimation()
    {
        return PlayAnimation(animationActive);
    }

    public float PlayNonActiveAnimation()
    {
        IsActive = false;
        return PlayAnimation(animationNonActive);
    }

    public float PlayIdleActiveAnimation()
    {
        IsActive = true;
        return PlayAnimation(animationIdleActive);
    }

    /// <summary>
    /// Chooses only by IsActive: true replays the active idle and false the non-active animation;
    /// no random pick is made here.
    /// </summary>
    public float PlayRandomIdle()
    {
        if (IsActive)
        {
            return PlayIdleActiveAnimation();
        }

        return PlayNonActiveAnimation();
    }
}
