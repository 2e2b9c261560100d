/*
 * Event payload with the gold change amount and the resulting total.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnGoldChange : IEventParameterBase
{
    public int changeAmounts;
    public int currentTotalGolds;
}
