/*
 * Missile with a Spine animation and a visual trail. Flight comes from
 * ProjectileMissileFlyToTarget. This class adds an intro animation that hands over to a looping
 * one, and a trail object spawned at Start that stays attached to trailPosition.
 */
using Spine.Unity;
using UnityEngine;

/// <summary>
///     Missile that go up, then rotate to target to attack
/// </summary>
public class BossIronManMissileSmall : ProjectileMissileFlyToTarget
{
    [Header("BossIronManMissileSmall")]
    [SpineAnimation] public string animationStart;

    [SpineAnimation] public string animationLoop;
    public GameObject trailEffect;
    public Transform trailPosition;
    private SkeletonAnimation missileAnimation;

    private void Awake()
    {
        missileAnimation = gameObject.GetComponent<SkeletonAnimation>();
    }

    public override void Start()
    {
        base.Start();
        CreateTrailEffect();
    }
    public override void StartMoving()
    {
        base.StartMoving();
        // The start animation plays once, and its completion callback switches the skeleton to the
        // looping animation.
        SpineAnimationUtilities.PlayAnimation(missileAnimation, animationStart, false,
            delegate { SpineAnimationUtilities.PlayAnimation(missileAnimation, animationLoop, true); });
    }

    private void CreateTrailEffect()
    {
        if (trailEffect == null)
        {
            Debug.LogError("Trail Effect Prefab is null");
            return;
        }

        // The spawned prefab must carry an AttachComponent, because that component keeps the trail
        // following trailPosition.
        var trailEffectParent = SpawnerManager.Instance.Instantiate(trailEffect, trailPosition.position, Quaternion.identity);

        trailEffectParent.GetComponent<AttachComponent>().StartAttach(trailPosition);
    }
}
