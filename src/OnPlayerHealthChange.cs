/*
 * Event payload with maximum health, current health and the change amount.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnPlayerHealthChange : IEventParameterBase
{
    public float maxHealth;
    public float currentHealth;
    public float changeValue;
}
