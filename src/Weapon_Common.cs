using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hitscan gun: each shot hits the enemy nearest to the tapped point within hitRadius of it; an
/// AK47's shot passes through its zombieThoughCount nearest enemies there.
/// </summary>
public class Weapon_Common : BaseWeapon
{
    [Header("Weapon Common")]
    public float hitRadius = 0.3f;

    protected override void Handle_Firing()
    {
        base.Handle_Firing();

        var hits = new List<RaycastHit2D>(Physics2D.CircleCastAll(targetPosition, hitRadius, Vector2.zero, 0, layerMaskEnemy.value));
        hits.Sort((a, b) => Vector2.Distance(a.transform.position, targetPosition).CompareTo(Vector2.Distance(b.transform.position, targetPosition)));

        Weapon_AK47 ak47 = this as Weapon_AK47;
        int hitCount = ak47 != null ? ak47.zombieThoughCount : 1;
        for (int i = 0; i < hits.Count && i < hitCount; i++)
        {
            DoDamage(hits[i], damage);
        }
    }
}
