/*
 * Event payload with a weapon's info and whether it is now equipped.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnWeaponEquipChange : IEventParameterBase
{
    public BaseWeaponInfor weaponInfor;
    public bool isEquiped;
}
