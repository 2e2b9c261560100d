/*
 * Event payload with the ruby change amount and the resulting total.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnRubyChange : IEventParameterBase
{
    public int changeAmounts;
    public int currentTotalRubys;
}
