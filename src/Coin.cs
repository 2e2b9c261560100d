using System.Collections;
using UnityEngine;

/// <summary>
/// A dropped coin or gem: it fades in over intervalFading seconds each time it is enabled.
/// </summary>
public class Coin : MonoBehaviour
{
    public float intervalFading = 0.5f;

    private void OnEnable()
    {
        StartCoroutine(FadeIn());
    }

    private IEnumerator FadeIn()
    {
        SpriteRenderer spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        Color color = spriteRenderer.color;
        float elapsed = 0f;
        while (elapsed < intervalFading)
        {
            color.a = elapsed / intervalFading;
            spriteRenderer.color = color;
            elapsed += Time.deltaTime;
            yield return null;
        }

        color.a = 1f;
        spriteRenderer.color = color;
    }
}
