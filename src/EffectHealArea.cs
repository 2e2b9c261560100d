using DG.Tweening;
using UnityEngine;

/// <summary>
/// The healer's heal area: grows in from nothing when a heal starts and shrinks away, then turns
/// itself off, when the heal ends.
/// </summary>
public class EffectHealArea : MonoBehaviour
{
    public float scaleDuration = 0.3f;

    private Vector3 originScale;

    private void Awake()
    {
        originScale = gameObject.transform.localScale;
    }

    public void Enable()
    {
        gameObject.transform.DOKill();
        gameObject.transform.localScale = Vector3.zero;
        gameObject.transform.DOScale(originScale, scaleDuration);
    }

    public void Disable()
    {
        gameObject.transform.DOKill();
        gameObject.transform.DOScale(Vector3.zero, scaleDuration).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
