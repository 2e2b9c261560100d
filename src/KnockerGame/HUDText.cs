/*
 * Animates one floating text: Execute picks a random PathEx, moves the object along its waypoints,
 * then fades the text to transparent and deactivates the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace KnockerGame
{
    public class HUDText : MonoBehaviour
    {
        public PathEx[] pathExs;
        public float duration;
        public float fadeOutDuration;
        public Ease easeType;
        private TMPro.TextMeshPro textMeshPro;
        public bool overrideCommonSettings;

        void OnEnable()
        {
            textMeshPro = GetComponent<TMPro.TextMeshPro>();
        }

        public void Execute()
        {
            var index = Random.Range(0, pathExs.Length);
            var wps = pathExs[index].GetWps();

            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }

            // Alpha is reset to 1 so that an object an earlier run faded to 0 shows again. The
            // same color copy, with alpha set to 0, becomes the fade target when the path ends.
            var color = textMeshPro.color;
            color.a = 1f;
            textMeshPro.color = color;

            transform.DOPath(wps, duration)
            .SetEase(easeType)
            .OnComplete(() => 
            {
                color.a = 0f;
                textMeshPro.DOColor(color, fadeOutDuration)
                .OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
            });
        }
    }
}
