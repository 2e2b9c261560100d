/*
 * Area effect that runs the base timing loop but handles no hits and spawns no particle; it only
 * removes its object through SpawnerManager when the duration ends.
 */
using UnityEngine;

public class RangeAffectFreeze : RangeAffect
{

    protected override void Hide()
    {
        base.Hide();
        SpawnerManager.Instance.Destroy(gameObject);
    }

    protected override void Handle_Affect(RaycastHit2D[] hits)
    {
    }

    protected override void StartEffect()
    {
    }
}
