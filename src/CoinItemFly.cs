using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A coin that flies from where it spawned to the gold counter on screen, reports its arrival
/// and goes back to the pool.
/// </summary>
public class CoinItemFly : MonoBehaviour
{
    /// <summary>
    /// Screen point of the gold counter (top left on a 1920x1080 screen by default).
    /// </summary>
    public Vector2 targetScreenPosition = new Vector2(150f, 1020f);
    public float flyDuration = 0.6f;

    public void Active(Action onFinishMoveToUI)
    {
        Vector3 target = Camera.main.ScreenToWorldPoint(targetScreenPosition);
        target.z = transform.position.z;

        transform.DOMove(target, flyDuration)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                if (onFinishMoveToUI != null)
                    onFinishMoveToUI();
                SpawnerManager.Instance.Destroy(gameObject);
            });
    }
}
