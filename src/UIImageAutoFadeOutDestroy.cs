/*
 * Shows an image at full opacity for liveDuration seconds, then fades it out over fadeOutDuration
 * and passes the object to SpawnerManager.Instance.Destroy.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UIImageAutoFadeOutDestroy : MonoBehaviour
{
    private Image image;

    public float liveDuration = 5f;
    public float fadeOutDuration = 5f;

    void Awake()
    {
        image = gameObject.GetComponent<Image>();
    }
    private void OnEnable()
    {
        StartCoroutine(IE_FadeOut());
    }

    IEnumerator IE_FadeOut()
    {
        // A zero-length fade sets alpha back to 1, so a re-enabled object starts fully visible.
        image.DOFade(1f, 0f);
        yield return new WaitForSeconds(liveDuration);
        image.DOFade(0f, fadeOutDuration).OnComplete(() =>
        {
            SpawnerManager.Instance.Destroy(this.gameObject);
        });
    }
}
