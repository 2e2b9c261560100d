/*
 * Empty event payload; the event type alone carries the meaning.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnPlayerReceiveHPDrop : IEventParameterBase
{
}
