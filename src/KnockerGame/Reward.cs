using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace KnockerGame
{
    /// <summary>
    /// A gift in a box. Save stores its id as the pending reward; Appear pops it out of its opened
    /// box, and a chosen gift then shrinks away and reports OnDisappearingFinished.
    /// </summary>
    public class Reward : MonoBehaviour
    {
        public int rewardId;
        public float appearDuration = 0.5f;
        public float showDuration = 1f;
        public float disappearDuration = 0.5f;

        public Action<Reward> OnDisappearingFinished;

        public virtual void Save()
        {
            RewardManager.SetRewardKey(rewardId);
        }

        public void Hide()
        {
            transform.localScale = Vector3.zero;
        }

        public void Appear(bool disappearAfterShown)
        {
            Hide();
            transform.DOScale(1f, appearDuration).OnComplete(() =>
            {
                if (disappearAfterShown)
                {
                    StartCoroutine(Disappear());
                }
            });
        }

        private IEnumerator Disappear()
        {
            yield return new WaitForSeconds(showDuration);
            transform.DOScale(0f, disappearDuration).OnComplete(() =>
            {
                if (OnDisappearingFinished != null)
                {
                    OnDisappearingFinished(this);
                }
            });
        }
    }
}
