using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The player behind the barrier: a tap on the field (not on UI) fires the held gun at that
/// point, or throws the selected grenade there. Damage takes the shield first, then health;
/// health at zero kills the player. It is also the learner of the touch and use-item tutorials.
/// </summary>
public class PlayerController : MonoBehaviour, ITutLearner
{
    [Header("Health")]
    public float maxHealth = 200f;
    public float maxShield;

    [Header("References")]
    public PlayerBarrier playerBarrier;
    public PlayerHealthBar healthBar;
    public UIHurtEffect hurtEffect;
    public UseItemTut useItemTut;
    public Transform positionCreateBlood;
    public Transform positionSpawnFlashLight;

    [Header("Effects")]
    public GameObject bloodExpPrefab;
    public GameObject smokePrefab;

    private float health;
    private float shield;
    private bool isDead;
    private BaseWeapon[] weapons;
    private int currentWeaponIndex;
    private InGameItemSlot selectedItemSlot;
    private InGameItemSlot chargedWhileTouchTut;

    public Action<ITutLearner, TUT_TYPE> OnLearningCompleted { get; set; }

    public BaseWeapon CurrentWeapon
    {
        get { return weapons[currentWeaponIndex]; }
    }

    /// <summary>
    /// Kept between 0 and maxHealth; every set reports the change, and reaching 0 kills the player.
    /// </summary>
    public float Health
    {
        get { return health; }
        set
        {
            float newHealth = Mathf.Clamp(value, 0f, maxHealth);
            float changeValue = newHealth - health;
            health = newHealth;

            healthBar.ShowProgress(health / maxHealth, Mathf.CeilToInt(health));
            EventManager.Instance.TriggerEvent(new OnPlayerHealthChange
            {
                maxHealth = maxHealth,
                currentHealth = health,
                changeValue = changeValue
            });

            if (health <= 0f && !isDead)
            {
                Die();
            }
        }
    }

    public float Shield
    {
        get { return shield; }
        set
        {
            float newShield = Mathf.Clamp(value, 0f, maxShield);
            float changeValue = newShield - shield;
            shield = newShield;

            EventManager.Instance.TriggerEvent(new OnPlayerShieldChange
            {
                maxShield = maxShield,
                currentShield = shield,
                changeValue = changeValue
            });
        }
    }

    private void Awake()
    {
        EventManager.Instance.AddListener<OnGrenadeFullCharged>(OnGrenadeFullCharged);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnGrenadeFullCharged>(OnGrenadeFullCharged);
    }

    private void Start()
    {
        health = maxHealth;
        shield = maxShield;
        healthBar.ShowProgress(1f, Mathf.CeilToInt(health));

        PlayerEquipmentContainer equipment = PlayerEquipmentContainer.Instance;
        playerBarrier.InitBarrier(equipment.barrierPrefab);
        equipment.BuildGuns(transform);

        if (equipment.visionItemInfor != null)
        {
            ItemsVisionEnergyManager.Instance.InitVisionItem(equipment.visionItemInfor);
        }

        weapons = new BaseWeapon[equipment.activeGuns.Length];
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i] = equipment.activeGuns[i].GetComponent<BaseWeapon>();
            weapons[i].Init();
            weapons[i].UnEquip();
        }

        currentWeaponIndex = 0;
        CurrentWeapon.Equip();
    }

    private void Update()
    {
        if (isDead)
        {
            return;
        }

        Vector3 screenPosition;
        if (!GetTapPosition(out screenPosition))
        {
            return;
        }

        if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        Vector3 target = Camera.main.ScreenToWorldPoint(screenPosition);
        target.z = 0f;

        if (selectedItemSlot != null)
        {
            ThrowGrenade(target);
            FireOnLearningCompleted(TUT_TYPE.USE_ITEM);
        }
        else
        {
            CurrentWeapon.Attack(target);
            FireOnLearningCompleted(TUT_TYPE.PLAYER_TOUCH);
            if (chargedWhileTouchTut != null && chargedWhileTouchTut.IsEnable && OnLearningCompleted == null)
            {
                OnGrenadeFullCharged(new OnGrenadeFullCharged { itemSlot = chargedWhileTouchTut });
            }
        }
    }

    /// <summary>
    /// A new touch, or else a new press of the left mouse button.
    /// </summary>
    private bool GetTapPosition(out Vector3 screenPosition)
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            screenPosition = touch.position;
            return touch.phase == TouchPhase.Began;
        }

        screenPosition = Input.mousePosition;
        return Input.GetMouseButtonDown(0);
    }

    public void SwitchWeapon(int index)
    {
        if (index == currentWeaponIndex)
        {
            return;
        }

        CurrentWeapon.UnEquip();
        currentWeaponIndex = index;
        CurrentWeapon.Equip();
    }

    /// <summary>
    /// The grenade of that slot is thrown by the next tap on the field.
    /// </summary>
    public void SwitchGrenade(int slot, GameObject itemSlotObject)
    {
        selectedItemSlot = itemSlotObject.GetComponent<InGameItemSlot>();
    }

    /// <summary>
    /// Throws a copy of the selected slot's grenade from the player to the target; the slot is
    /// deselected and cools down.
    /// </summary>
    private void ThrowGrenade(Vector3 target)
    {
        BaseGrenade grenadePrefab = selectedItemSlot.Item;
        GameObject grenadeObj = SpawnerManager.Instance.Instantiate(grenadePrefab.gameObject);
        grenadeObj.transform.position = transform.position;
        grenadeObj.GetComponent<BaseGrenade>().Throw(target);

        selectedItemSlot.DeActive();
        selectedItemSlot.PlayRecuperateEffect(grenadePrefab.delay);
        selectedItemSlot = null;
    }

    /// <summary>
    /// Shield penetration is the 0..1 part of the damage that skips the shield; the shield
    /// absorbs what it can of the rest and health takes what is left.
    /// </summary>
    public void Hurt(float damage, float shieldPenetration)
    {
        if (isDead)
        {
            return;
        }

        float damageToHealth = damage * Mathf.Clamp01(shieldPenetration);
        float damageToShield = damage - damageToHealth;

        float absorbed = Mathf.Min(shield, damageToShield);
        if (absorbed > 0f)
        {
            Shield -= absorbed;
        }

        damageToHealth += damageToShield - absorbed;
        if (damageToHealth > 0f)
        {
            Health -= damageToHealth;
        }

        hurtEffect.DoEffect();
    }

    private void Die()
    {
        isDead = true;
        EventManager.Instance.TriggerEvent(new OnPlayerDead());
    }

    public void CreateBloodExp()
    {
        GameObject blood = SpawnerManager.Instance.Instantiate(bloodExpPrefab);
        blood.transform.position = positionCreateBlood.position;
    }

    public void CreateSmoke(Vector3 position)
    {
        GameObject smoke = SpawnerManager.Instance.Instantiate(smokePrefab);
        smoke.transform.position = position;
    }

    /// <summary>
    /// The use-item tutorial shows each time a grenade is charged until it has been completed, but
    /// not while another tutorial (the touch one) still waits for this learner: that charge is
    /// kept and shows it once the touch tutorial completes.
    /// </summary>
    private void OnGrenadeFullCharged(OnGrenadeFullCharged eventParam)
    {
        chargedWhileTouchTut = OnLearningCompleted != null ? eventParam.itemSlot : null;
        if (useItemTut == null || useItemTut.CompletedStatus == 1 || OnLearningCompleted != null)
        {
            return;
        }

        useItemTut.gameObject.SetActive(true);
        useItemTut.ShowTut(this);
    }

    public void FireOnLearningCompleted(TUT_TYPE type)
    {
        if (OnLearningCompleted != null)
        {
            OnLearningCompleted(this, type);
        }
    }
}
