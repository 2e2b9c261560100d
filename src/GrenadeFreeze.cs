using UnityEngine;

/// <summary>
/// Grenade freeze class
/// </summary>
public class GrenadeFreeze : BaseGrenade {
    protected override void Awake () {
        base.Awake ();

        this.grenadeType = ITEM_TYPE.ICE_GRENADE;
    }

    /* Make mover move grenade to target */
    protected override void Move () {
        this.mover.OnCompleteMoving = this.OnCompleteMoving;
        this.mover.Move ();
    }

    private void OnCompleteMoving (Vector2 endPosition) {
        // Damage-free freeze: enemies in the hits are frozen for affectDuration when the mover
        // finishes.
        this.DoExplosive ();
    }

    /* Freeze enemies collided */
    protected override void HandleHits (RaycastHit2D[] hits) {
        // Freezing replaces hit handling, so this grenade applies the freeze rather than normal
        // hit damage.
        CommonHelper.Instance.FreezeEnemys (hits, this.affectDuration);
    }

    /* Hide grenade */
    protected override void Hide () {
        SpawnerManager.Instance.Destroy (gameObject);
    }
}
