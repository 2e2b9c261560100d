using UnityEngine;

/// <summary>
/// Grenade molotov class
/// </summary>
public class GrenadeMolotov : BaseGrenade {
    [Header ("GrenadeMolotov")]
    public GameObject rangeAffectPrefab;
    public float speedDownPercent = 0.7f;

    protected override void Awake () {
        base.Awake ();

        this.grenadeType = ITEM_TYPE.FIRE_GRENADE;
    }

    /* Make mover move grenade to target */
    protected override void Move () {
        this.mover.OnCompleteMoving = this.OnCompleteMoving;
        this.mover.Move ();
    }

    private void OnCompleteMoving (Vector2 endPosition) {
        // Explodes first, then leaves a lingering area at the landing point that deals damage over
        // time.
        this.DoExplosive ();
        this.SpawnRangeAffect (endPosition);
    }

    /* Spawn a range can create damage */
    private void SpawnRangeAffect (Vector2 position) {

        var rangeGameObject = SpawnerManager.Instance.Instantiate (rangeAffectPrefab);
        rangeGameObject.transform.position = position;

        var rangeAffect = rangeGameObject.GetComponent<RangeAffectMolotov> ();
        // The area copies this grenade's radius, damage, duration, rate, offset, mask and damage
        // type, so tuning the grenade tunes the area too.
        rangeAffect.Init (this.radius, this.damage, this.affectDuration, this.affectRate, this.colliderOffset, this.layerMaskCollider, this.damageWeaponType);
        // Must be set before StartAffect so the slow applies from the first tick.
        rangeAffect.SpeedDownPercent = this.speedDownPercent;
        rangeAffect.StartAffect ();
    }

    /* There is no need to handle enemies hitted, just return */
    protected override void HandleHits (RaycastHit2D[] hits) { }

    /* Hide grenade */
    protected override void Hide () {
        SpawnerManager.Instance.Destroy (gameObject);
    }

}
