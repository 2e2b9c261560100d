/*
 * Electric area effect: the total damage is split evenly across ticks and dealt as Electric
 * damage, and every enemy hit is slowed by SpeedDownPercent on each tick. When the duration ends,
 * the object is removed through SpawnerManager.
 */
using UnityEngine;

[System.Serializable]
public class RangeAffectElectricInfo : RangeAffectInfo
{
    public float speedDownPercent;
}

public class RangeAffectElectric : RangeAffect
{
    private float damagePerRate;

    /// <summary>
    /// Stays 0.7 unless set through the property or the info overload of Init; the loose-value Init
    /// leaves it unchanged.
    /// </summary>
    private float speedDownPercent = 0.7f;
    public float SpeedDownPercent
    {
        get { return speedDownPercent; }
        set { speedDownPercent = value; }
    }


    public override void StartAffect()
    {
        // For example, damage 30, duration 3 and affectRate 0.5 give 6 ticks of 5 damage each.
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
            damageByType = DamagedByType.Electric
        };
        CommonHelper.Instance.DoDamageRaycastHits(hits, damagePerRate, info);
        CommonHelper.Instance.SlowDownEnemys(hits, SpeedDownPercent);
    }

    public override void Init(RangeAffectInfo info)
    {
        base.Init(info);
        // The explicit cast throws if info is a plain RangeAffectInfo.
        RangeAffectElectricInfo stunRangeInfo = (RangeAffectElectricInfo)info;

        SpeedDownPercent = stunRangeInfo.speedDownPercent;
    }
}
