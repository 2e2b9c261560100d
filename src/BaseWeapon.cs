using System.Collections;
using UnityEngine;

/// <summary>
/// A gun the player holds: fires at a tapped point at most once every fireRate seconds from its
/// clip, reloads from its reserve clips when the clip runs dry, and reports each shot, reload and
/// switch through the EventManager.
/// </summary>
public class BaseWeapon : MonoBehaviour
{
    [Header("Weapon")]
    public WEAPON_TYPE type;
    public DamageableWeapon damageWeaponType;
    public float damage = 100f;
    /// <summary>
    /// Seconds between two shots.
    /// </summary>
    public float fireRate = 0.15f;
    /// <summary>
    /// Rounds a full clip holds.
    /// </summary>
    public int ammoInClip = 30;
    /// <summary>
    /// Reserve clips the weapon starts with and can hold at most.
    /// </summary>
    public int maxClip = 5;
    public float reloadTime = 1.5f;
    public LayerMask layerMaskEnemy;

    [Header("References")]
    public GameObject bulletPrefab;
    public Transform[] firePositions;

    [HideInInspector] public int currentAmmoInClip;
    protected int restClip;
    protected Vector3 targetPosition;
    private float nextFireTime;
    private bool isReloading;

    /// <summary>
    /// Clips left in reserve.
    /// </summary>
    public int RestClip
    {
        get { return restClip; }
    }

    /// <summary>
    /// Fills the clip and the reserve; the player calls it once for each of its guns.
    /// </summary>
    public virtual void Init()
    {
        currentAmmoInClip = ammoInClip;
        restClip = maxClip;
    }

    /// <summary>
    /// Makes this the held weapon; an empty clip starts reloading at once.
    /// </summary>
    public virtual void Equip()
    {
        gameObject.SetActive(true);
        EventManager.Instance.TriggerEvent(new Event_WeaponSwitching { weapon = this });

        if (currentAmmoInClip <= 0)
        {
            Reload();
        }
    }

    public virtual void UnEquip()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A reload cut off by a switch is dropped; it starts again when the weapon comes back.
    /// </summary>
    protected virtual void OnDisable()
    {
        isReloading = false;
    }

    /// <summary>
    /// Turns to the target and fires, unless reloading or the fire rate has not elapsed yet.
    /// </summary>
    public virtual void Attack(Vector3 target)
    {
        if (isReloading || Time.time < nextFireTime)
        {
            return;
        }

        if (currentAmmoInClip <= 0)
        {
            Reload();
            return;
        }

        nextFireTime = Time.time + fireRate;
        targetPosition = target;
        HA_RotateHelper.Instance.LookAtDestination(gameObject, target);
        Handle_Firing();
    }

    /// <summary>
    /// One round leaves the clip; subclasses then put the shot into the world.
    /// </summary>
    protected virtual void Handle_Firing()
    {
        currentAmmoInClip--;
        EventManager.Instance.TriggerEvent(new OnWeaponAttack { weapon = this });
        EventManager.Instance.TriggerEvent(new Event_WeaponChangedAmmo { weapon = this });

        if (currentAmmoInClip <= 0)
        {
            Reload();
        }
    }

    public void Reload()
    {
        if (isReloading || !CanReload())
        {
            return;
        }

        StartCoroutine(IE_Reload());
    }

    protected virtual bool CanReload()
    {
        return restClip > 0;
    }

    protected virtual void UseReserveClip()
    {
        restClip--;
    }

    private IEnumerator IE_Reload()
    {
        isReloading = true;
        AmmunitionBeltBar ammunitionBeltBar = FindObjectOfType<AmmunitionBeltBar>();
        float elapsed = 0f;
        while (elapsed < reloadTime)
        {
            if (ammunitionBeltBar != null)
            {
                ammunitionBeltBar.ShowReloadingProgress(this, elapsed / reloadTime, restClip);
            }
            elapsed += Time.deltaTime;
            yield return null;
        }

        UseReserveClip();
        currentAmmoInClip = ammoInClip;
        isReloading = false;
        EventManager.Instance.TriggerEvent(new Event_WeaponReloaded { weapon = this });
    }

    /// <summary>
    /// Adds reserve clips, up to maxClip.
    /// </summary>
    public void AddBonusAmmoClip(int bonusClip)
    {
        restClip = Mathf.Min(restClip + bonusClip, maxClip);
        NotifyAmmoChanged();
    }

    /// <summary>
    /// Adds rounds to the clip, up to a full clip.
    /// </summary>
    public void AddBonusAmmoInClip(int bonusAmmo)
    {
        currentAmmoInClip = Mathf.Min(currentAmmoInClip + bonusAmmo, ammoInClip);
        NotifyAmmoChanged();
    }

    /// <summary>
    /// Only the held (active) weapon updates the ammo bar.
    /// </summary>
    private void NotifyAmmoChanged()
    {
        if (gameObject.activeInHierarchy)
        {
            EventManager.Instance.TriggerEvent(new Event_WeaponChangedAmmo { weapon = this });
        }
    }

    /// <summary>
    /// Damages what one hit touched, as a bullet of this weapon.
    /// </summary>
    public void DoDamage(RaycastHit2D hit, float amount)
    {
        var info = new DamageExtraInfomation
        {
            damageByWeapon = damageWeaponType,
            damageByType = DamagedByType.BULLET
        };
        CommonHelper.Instance.DoDamageRaycastHits(new RaycastHit2D[] { hit }, amount, info);
    }
}
