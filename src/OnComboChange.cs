/*
 * Event payload holding the current combo count as an integer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnComboChange : IEventParameterBase
{
    public int currentCombo;
}
