/*
 * Manages one vision item, a flashlight or night vision, and its energy meter. InitVisionItem
 * spawns the item for its type, copies the energy limits, fills the energy to the maximum and
 * switches the item on. While the item exists, each Update drains energy in 0.1 s steps when it is
 * active and recovers energy when it is inactive. At zero the item switches off, and every step
 * pushes the value to GamePlayMenu.
 */
using UnityEngine;

public class ItemsVisionEnergyManager : InstanceManager<ItemsVisionEnergyManager>
{
    public GameObject flashLightPrefab;
    public GameObject nightVisionPrefab;
    [Header("Items Vision")]
    public float visionEnergyDecay = 0.5f;
    public float visionEnergyRecover = 0.25f;
    public float visionEnergyMax = 100f;

    private GameObject visionItem;
    private float visionCurrentEnergy;
    private float visionTimer;
    /// <summary>
    /// Set only by InitVisionItem; until then HandleEnergyItems returns at once.
    /// </summary>
    private bool IsHaveVisionItem;

    public void InitVisionItem(BaseItemVisionInformation baseItemInfomation)
    {
        switch (baseItemInfomation.type)
        {
            case BONUS_ATTRIBUTE_TYPE.FLASH_LIGHT:
                HandleItemFlashLight(baseItemInfomation);
                break;
            case BONUS_ATTRIBUTE_TYPE.NIGHT_VISION:
                HandleItemNightVision(baseItemInfomation);
                break;
            // Unknown types return before any energy or flag is set, leaving the state unchanged.
            default:
                return;
        }
        visionCurrentEnergy = baseItemInfomation.energyMax;
        SetActiveVisionItem(true);
        IsHaveVisionItem = true;
    }

    private void HandleItemFlashLight(BaseItemVisionInformation infomation)
    {
        // The FLASH_LIGHT info must be an ItemFlashLightInformation, or this cast throws
        // InvalidCastException.
        ItemFlashLightInformation info = (ItemFlashLightInformation)infomation;

        GameObject itemFlashLight = SpawnerManager.Instance.Instantiate(flashLightPrefab);
        itemFlashLight.transform.localScale = Vector3.one;
        // Assigning the parent keeps the world position, so localPosition is zeroed next to sit
        // exactly on the player's spawn point.
        itemFlashLight.transform.parent = Finder.Instance.playerController.positionSpawnFlashLight;
        itemFlashLight.transform.localPosition = Vector2.zero;

        Vector2 scale = itemFlashLight.transform.localScale;

        // Width and reach become the x and y scale, e.g. width 2 and far 5 give local scale x 2, y
        // 5.
        scale.x = info.flashLightWidth;
        scale.y = info.flashLightFar;
        itemFlashLight.transform.localScale = scale;


        visionItem = itemFlashLight;
        visionEnergyMax = infomation.energyMax;
        visionEnergyDecay = infomation.energyDecay;
        visionEnergyRecover = infomation.energyRecover;
    }

    private void HandleItemNightVision(BaseItemVisionInformation infomation)
    {
        GameObject itemNightVision = SpawnerManager.Instance.Instantiate(nightVisionPrefab);
        itemNightVision.SetActive(true);

        visionItem = itemNightVision;
        visionEnergyMax = infomation.energyMax;
        visionEnergyDecay = infomation.energyDecay;
        visionEnergyRecover = infomation.energyRecover;
    }

    public void SetActiveVisionItem(bool enable)
    {
        if (visionItem == null)
            return;

        visionItem.SetActive(enable);
        // The energy UI button follows the item's on/off state.
        GamePlayMenu.Instance.SetButtonEnableEnergyStatusUI(enable);
    }


    private void Update()
    {
        HandleEnergyItems();
    }

    private void HandleEnergyItems()
    {
        if (!IsHaveVisionItem)
            return;
        
        if (visionItem == null)
            return;

        DecayEnergyVisionItem();
        RecoverEnergyVisionItem();
    }

    private void DecayEnergyVisionItem()
    {
        // Empty energy drains no further, but an item switched on while empty is switched off below.
        if (visionCurrentEnergy <= 0 && !visionItem.activeSelf)
            return;

        if (!visionItem.activeSelf)
            return;

        // Decay and recovery share visionTimer, so one step happens per 0.1 s. With decay 0.5, a
        // full meter of 100 empties in 200 steps, about 20 s. With recovery 0.25, it refills from
        // empty in about 40 s.
        if (visionTimer > Time.time)
            return;

        visionTimer = Time.time + 0.1f;
        visionCurrentEnergy -= visionEnergyDecay;

        // The meter is clamped to zero and the item switched off, so from the next step on the
        // recovery branch runs instead.
        if (visionCurrentEnergy <= 0)
        {
            visionCurrentEnergy = 0;
            SetActiveVisionItem(false);
        }

        GamePlayMenu.Instance.SetEnergyProgress(visionCurrentEnergy, visionEnergyMax);
    }

    private void RecoverEnergyVisionItem()
    {
        // Only an inactive item below the maximum recovers.
        if (visionCurrentEnergy >= visionEnergyMax)
            return;

        if (visionItem.activeSelf)
            return;

        if (visionTimer > Time.time)
            return;

        visionTimer = Time.time + 0.1f;
        visionCurrentEnergy += visionEnergyRecover;
        if (visionCurrentEnergy >= visionEnergyMax)
        {
            visionCurrentEnergy = visionEnergyMax;
        }

        GamePlayMenu.Instance.SetEnergyProgress(visionCurrentEnergy, visionEnergyMax);
    }

    /// <summary>
    /// Needs InitVisionItem to have set visionItem first, since this reads it without the null
    /// check that SetActiveVisionItem has.
    /// </summary>
    public void ToggleActiveVisionItem()
    {
        SetActiveVisionItem(!visionItem.activeSelf);
    }
    public bool IsVisionActive()
    {
        return visionItem.activeSelf;
    }

}
