/*
 * Pops a text sprite in on each enable: it scales from zero to endScale with a bounce, and after
 * startFadeTime its sprite snaps to transparent and then fades back to opaque.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace KnockerGame
{
    public class BangTextEffect : MonoBehaviour
    {
        public GameObject text;

        public float endScale;

        public float startFadeTime = 0.5f;
        
        public float effectDuration = 1.0f;

        public Vector3 bangEffectOffset = new Vector3(0, 2, 0);
        
        private void OnEnable()
        {
            text.transform.localScale = Vector3.zero;
            StartCoroutine(Execute());
        }

        private void OnDisable()
        {
            // Stops a pending Execute so a disabled object does not start the fade later.
            StopAllCoroutines();
        }

        private IEnumerator Execute()
        {
            text.transform.DOScale(endScale, effectDuration).SetEase(Ease.OutBounce);
            
            yield return new WaitForSeconds(startFadeTime);
            var spriteRen = text.GetComponent<SpriteRenderer>();
            Color endColor = text.GetComponent<SpriteRenderer>().color;
            endColor.a = 0f;
            spriteRen.color = endColor;
            endColor.a = 1f;
            // The fade lasts what remains of effectDuration: with the defaults 1.0 − 0.5 gives 0.5
            // s, and it clamps to 0 when startFadeTime is longer.
            text.GetComponent<SpriteRenderer>().DOColor(endColor, Mathf.Max(effectDuration - startFadeTime, 0f)).SetEase(Ease.Linear);
        }
    }
}
