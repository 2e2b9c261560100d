/*
 * Event payload carrying the InGameItemSlot the event refers to.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnGrenadeFullCharged : IEventParameterBase
{
    public InGameItemSlot itemSlot;
}
