/*
 * Event payload with maximum shield, current shield and the change amount.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnPlayerShieldChange : IEventParameterBase
{
    public float maxShield;
    public float currentShield;
    public float changeValue;
}
