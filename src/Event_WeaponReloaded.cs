/*
 * Event payload carrying the BaseWeapon whose state the event reports.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Event_WeaponReloaded : IEventParameterBase
{
    public BaseWeapon weapon;
}
