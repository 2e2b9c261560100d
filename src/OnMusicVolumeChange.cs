/*
 * Event payload carrying the new music volume as a float.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnMusicVolumeChange : IEventParameterBase
{
    public float currentVolume;
}
