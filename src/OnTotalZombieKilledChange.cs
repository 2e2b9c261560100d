/*
 * Event payload with the current kill count and its change, both as floats.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnTotalZombieKilledChange : IEventParameterBase
{
    public float CurrentKills;
    public float ChangeValue;
}
