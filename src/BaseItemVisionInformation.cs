/*
 * Bonus attribute record adding an energy maximum, a decay rate and a recovery rate.
 */
using UnityEngine;

public class BaseItemVisionInformation : BaseBonusAttributeInfor
{
    public float energyMax;
    public float energyDecay = 0.5f;
    public float energyRecover = 0.25f;
}
