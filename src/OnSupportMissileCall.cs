/*
 * Event payload with a flag telling listeners whether the call has completed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnSupportMissileCall : IEventParameterBase
{
    public bool isCompleted;
}
