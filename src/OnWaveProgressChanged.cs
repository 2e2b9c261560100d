/*
 * Event payload with the new wave progress and a minimum wave interval.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnWaveProgressChanged : IEventParameterBase
{
    public float newProgress;
    public float minIntervalWaves;
}
