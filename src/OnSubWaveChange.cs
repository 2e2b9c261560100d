/*
 * Event payload with the new SubWave and its index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnSubWaveChange : IEventParameterBase
{
    public SubWave subWave;
    public int currentSubWaveIndex;
}
