/*
 * Event payload carrying the BaseWeapon that performed the attack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnWeaponAttack : IEventParameterBase
{
    public BaseWeapon weapon;
}
