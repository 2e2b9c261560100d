using UnityEngine;

/// <summary>
/// Hitscan gun: each shot hits the enemy nearest to the tapped point within hitRadius of it.
/// </summary>
public class Weapon_Common : BaseWeapon
{
    [Header("Weapon Common")]
    public float hitRadius = 0.3f;

    protected override void Handle_Firing()
    {
        base.Handle_Firing();

        var hits = Physics2D.CircleCastAll(targetPosition, hitRadius, Vector2.zero, 0, layerMaskEnemy.value);
        if (hits.Length == 0)
        {
            return;
        }

        RaycastHit2D nearestHit = hits[0];
        for (int i = 1; i < hits.Length; i++)
        {
            if (Vector2.Distance(hits[i].transform.position, targetPosition) < Vector2.Distance(nearestHit.transform.position, targetPosition))
            {
                nearestHit = hits[i];
            }
        }

        DoDamage(nearestHit, damage);
    }
}
