/*
 * Event payload with the boss's maximum and current health values.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnBossHealthChange : IEventParameterBase
{
    public float maxHealth;
    public float currentHeath;
}
