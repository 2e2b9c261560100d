using UnityEngine;
/// <summary>
/// Grenade normal class
/// </summary>
public class GrenadeNormal : BaseGrenade {

    protected override void Awake () {
        base.Awake ();

        this.grenadeType = ITEM_TYPE.NORMAL_GRENADE;
    }

    /* Make mover move grenade to target */
    protected override void Move () {
        this.mover.OnCompleteMoving = this.OnCompleteMoving;
        this.mover.Move ();
    }

    /* Do explosiving */
    private void OnCompleteMoving (Vector2 endPosition) {
        // Explodes with the base behavior on landing; HandleHits is not overridden here.
        this.DoExplosive ();
    }

    /* Hide grenade */
    protected override void Hide () {
        SpawnerManager.Instance.Destroy (gameObject);
    }
}
