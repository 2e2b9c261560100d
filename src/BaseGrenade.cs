using UnityEngine;

/// <summary>
/// A thrown item: its mover carries it to the target point, where it explodes on everything in
/// radius, shows the explosion and hides. The landing marker shows while it flies.
/// </summary>
public class BaseGrenade : MonoBehaviour
{
    [Header("Grenade")]
    public ITEM_TYPE grenadeType;
    /// <summary>
    /// Cooldown in seconds of the slot holding this grenade, after each throw and at level start.
    /// </summary>
    public float delay = 5f;
    public float radius = 1.5f;
    public float damage = 300f;
    public float affectDuration = 3f;
    public float affectRate = 0.5f;
    public Vector2 colliderOffset;
    public LayerMask layerMaskCollider;
    public DamageableWeapon damageWeaponType;

    [Header("Effects")]
    public GameObject explosionPrefab;
    public AudioClipExtend soundExp;

    protected GrenadeMover mover;

    protected virtual void Awake()
    {
        mover = GetComponent<GrenadeMover>();
        if (mover == null)
            mover = gameObject.AddComponent<GrenadeMover>();
    }

    /// <summary>
    /// Starts the flight from where the grenade stands to the target.
    /// </summary>
    public void Throw(Vector3 target)
    {
        mover.targetPosition = target;
        if (GrenadeIndicator.Instance != null)
            GrenadeIndicator.Instance.Show(target, radius, grenadeType);
        Move();
    }

    protected virtual void Move()
    {
        mover.OnCompleteMoving = endPosition => DoExplosive();
        mover.Move();
    }

    protected virtual void DoExplosive()
    {
        Vector2 origin = (Vector2) transform.position + colliderOffset;
        // Zero direction and distance make this a circle overlap test.
        var hits = Physics2D.CircleCastAll(origin, radius, Vector2.zero, 0, layerMaskCollider.value);
        HandleHits(hits);
        SpawnExplosion();
        PlaySoundExp();

        if (GrenadeIndicator.Instance != null)
            GrenadeIndicator.Instance.Hide();
        Hide();
    }

    protected virtual void HandleHits(RaycastHit2D[] hits)
    {
        var info = new DamageExtraInfomation
        {
            damageByWeapon = damageWeaponType,
            damageByType = DamagedByType.Explosion
        };
        CommonHelper.Instance.DoDamageRaycastHits(hits, damage, info);
    }

    /// <summary>
    /// An explosion that carries a RangeAffect (the ice field of the freeze grenade) is started
    /// with this grenade's values, so it lasts affectDuration.
    /// </summary>
    protected virtual void SpawnExplosion()
    {
        GameObject explosion = SpawnerManager.Instance.Instantiate(explosionPrefab);
        explosion.transform.position = transform.position;

        RangeAffect rangeAffect = explosion.GetComponent<RangeAffect>();
        if (rangeAffect != null)
        {
            rangeAffect.Init(radius, damage, affectDuration, affectRate, colliderOffset, layerMaskCollider, damageWeaponType);
            rangeAffect.StartAffect();
        }
    }

    protected virtual void PlaySoundExp()
    {
        SoundManager.Instance.PlayChannelSound(3, soundExp.clip, soundExp.volumeScale);
    }

    protected virtual void Hide()
    {
        SpawnerManager.Instance.Destroy(gameObject);
    }
}
