/*
 * Event payload with the reached level and the upgraded item's BaseInfor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnUpgradeSuccess : IEventParameterBase
{
    public int currentLevel;
    public BaseInfor baseInfor;
}
