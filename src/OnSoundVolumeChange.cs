/*
 * Event payload carrying the new sound volume as a float.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnSoundVolumeChange : IEventParameterBase
{
    public float currentVolume;
}
