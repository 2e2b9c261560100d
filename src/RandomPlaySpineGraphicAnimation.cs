/*
 * Each DoStuff call picks one SkeletonGraphic at random and plays animationName once on track 1,
 * skipping the call when the chosen object is inactive.
 */
using Spine.Unity;
using UnityEngine;

public class RandomPlaySpineGraphicAnimation : RandomDoSomeThing
{
    [Header("RandomPlaySpineGraphicAnimation")]
    public SkeletonGraphic[] animators;
    public string animationName;


    protected override void DoStuff()
    {
        var index = Random.Range(0, animators.Length);
        var animator = animators[index];
        if (!animator.gameObject.activeSelf)
        {
            return;
        }

        // Track 1 with loop false replaces whatever is playing on that track.
        animator.AnimationState.SetAnimation(1, animationName, false);
    }
}
