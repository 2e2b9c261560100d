/*
 * Gives the boss missile a two-stage Spine animation: when it starts moving it plays the start
 * animation once, and the completion callback then switches to the looping animation.
 */
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Boss big missile projectile.
/// </summary>
public class BossIronManMissileBig : ProjectileStraightToTarget {
    [Header("BossIronManMissileBig")]
    [SpineAnimation]
    public string animationStart;
    [SpineAnimation]
    public string animationLoop;

    SkeletonAnimation missileAnimation;
    void Awake()
    {
        // Cached once because StartMoving plays on it, so Awake has to run before StartMoving.
        missileAnimation = gameObject.GetComponent<SkeletonAnimation> ();
    }

    public override void StartMoving ()
    {
        base.StartMoving ();
        SpineAnimationUtilities.PlayAnimation (missileAnimation, animationStart, false, () => {
            SpineAnimationUtilities.PlayAnimation (missileAnimation, animationLoop, true);
        });
    }
}
