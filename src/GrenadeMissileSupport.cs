using UnityEngine;
/// <summary>
/// Grenade missile support class
/// </summary>
public class GrenadeMissileSupport : BaseGrenade {
    [Header ("Sounds")]
    public AudioClipExtend soundExplosion;

    [Header ("GrenadeMissileSupport")]
    public float shakeCameraAmplitude = 0.5f;
    public float shakeCameraDecay = 0.01f;

    private CameraShake cameraShake;

    protected void Start () {
        // Requires a main camera in the scene; a CameraShake is added to it if missing so
        // ShakeCamera never hits null.
        this.cameraShake = Camera.main.GetComponent<CameraShake> ();

        // Add camera shake to Main Camera game Object if not exist
        if (this.cameraShake == null)
            this.cameraShake = Camera.main.gameObject.AddComponent<CameraShake> ();
    }

    /* Make mover move grenade to target */
    protected override void Move () {
        this.mover.OnCompleteMoving = this.OnCompleteMoving;
        this.mover.Move ();
    }

    private void OnCompleteMoving (Vector2 endPosition) {
        this.DoExplosive ();
        // The shake starts on the same frame as the explosion.
        this.ShakeCamera ();
    }

    /* Shake camera */
    private void ShakeCamera () {
        cameraShake.ShakeCamera (this.shakeCameraDecay, this.shakeCameraAmplitude, new Vector3 (1, 1, 0));
    }

    /* Hide grenade */
    protected override void Hide () {
        SpawnerManager.Instance.Destroy (gameObject);
    }

    /* Play sound explosion */
    protected override void PlaySoundExp () {
        // Uses sound channel 3 with this grenade's own clip instead of the base explosion sound.
        SoundManager.Instance.PlayChannelSound (3, this.soundExplosion.clip, this.soundExplosion.volumeScale);
    }


}
