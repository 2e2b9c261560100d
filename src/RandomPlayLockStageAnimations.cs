/*
 * Each DoStuff call picks one StageLockAnimation at random and plays the idle that matches its
 * active state; it does nothing if that object is inactive, and does not pick another.
 */
using Spine.Unity;
using UnityEngine;

public class RandomPlayLockStageAnimations : RandomDoSomeThing
{
    [Header("RandomPlaySpineGraphicAnimation")]
    public StageLockAnimation[] lockAnimations;

    protected override void DoStuff()
    {
        var index = Random.Range(0, lockAnimations.Length);
        var lockAnimation = lockAnimations[index];
        if (!lockAnimation.gameObject.activeSelf)
        {
            return;
        }

        lockAnimation.PlayRandomIdle();
    }
}
