/*
 * Flame area effect: the total damage is split evenly across ticks, and every enemy hit is slowed
 * on each tick. SpeedDownPercent stays at 0.7 unless it is set through the property. When the
 * duration ends, the object is removed through SpawnerManager.
 */
using UnityEngine;

public class RangeAffectMolotov : RangeAffect
{
    private float damagePerRate;

    private float speedDownPercent = 0.7f;
    public float SpeedDownPercent {
        get { return speedDownPercent; }
        set { speedDownPercent = value; }
    }

    public override void StartAffect()
    {
        // For example, damage 20, duration 4 and affectRate 1 give 4 ticks of 5 damage each.
        damagePerRate = damage / (duration / affectRate);
        base.StartAffect();
    }

    protected override void Hide()
    {
        base.Hide();
        SpawnerManager.Instance.Destroy(gameObject);
    }

    protected override void Handle_Affect(RaycastHit2D[] hits)
    {
        var info = new DamageExtraInfomation()
        {
            damageByWeapon = damageWeaponType,
            damageByType = DamagedByType.Flame
        };
        CommonHelper.Instance.DoDamageRaycastHits(hits, damagePerRate, info);
        CommonHelper.Instance.SlowDownEnemys(hits, SpeedDownPercent);
    }
}
