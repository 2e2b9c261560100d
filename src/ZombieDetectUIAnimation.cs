/*
 * Pulses a progress image on each OnWaveProgressChanged event: the fill rises to full over
 * fillUpDuration, then drains over fillEmptyDuration. The listener is added in Start and removed
 * in OnDestroy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ZombieDetectUIAnimation : MonoBehaviour
{
    public Image progressAnimation;

    public float fillUpDuration = 0.5f;
    public float fillEmptyDuration = 1f;

    void Start()
    {
        EventManager.Instance.AddListener<OnWaveProgressChanged>(HandleOnWaveProgressChanged);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnWaveProgressChanged>(HandleOnWaveProgressChanged);
    }

    void HandleOnWaveProgressChanged(OnWaveProgressChanged eventParam)
    {
        // Kills running tweens without completing them, so a new event restarts the pulse from the
        // current fill.
        progressAnimation.DOKill(false);
        progressAnimation.DOFillAmount(1, fillUpDuration).OnComplete(() =>
        {
            progressAnimation.DOFillAmount(0, fillEmptyDuration);
        });
    }
}
