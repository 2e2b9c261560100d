/*
 * Drives one pop-up target. On each enable it resets to downY, plays normalAnim, and after 0.1 s
 * rises to upY and sinks back, each leg taking the same random time between minIntervalUpdown and
 * maxIntervalUpdown. Hit swaps the animation, cancels the movement, sends it down, raises OnHit
 * and turns off child colliders. Reaching the bottom by either path raises OnAnimCompleted and
 * turns the colliders back on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace KnockerGame
{
    public class Enemy : MonoBehaviour
    {
        public Transform trans;

        public float minIntervalUpdown = 1.5f;

        public float maxIntervalUpdown = 2f;

        public float upY = 0.2f;

        public float downY = -1.6f;

        public int bonusEnemy = 1;

        public List<Reward> rewards = new List<Reward>();

        Animator animator;

        public AnimationClip normalAnim;

        public AnimationClip hitAnim;

        public Action<Enemy> OnHit;

        public Action<Enemy> OnAnimCompleted;
        
        [HideInInspector]
        public HoleScript hole;

        [HideInInspector]
        public BoxCollider2D colliderMask;

        private Point _point;
        
        public int bonusGold;

        public bool overridenCommonSettings;

        public bool useHitAnim;

        /// <summary>
        /// Built once on first read from bonusEnemy and bonusGold, so later changes to those fields
        /// are not reflected.
        /// </summary>
        public Point Point
        {
            get
            {
                if (_point == null)
                {
                    _point = new Point(bonusEnemy, bonusGold);
                }
                return _point;
            }
        }

        private void OnEnable()
        {
            Vector3 localPos = trans.localPosition;
            localPos = new Vector3(localPos.x, downY, localPos.z);
            trans.localPosition = localPos;
            animator = GetComponent<Animator>();
            animator.Play(normalAnim.name);
            StartCoroutine(Execute());
        }

        private IEnumerator Execute()
        {
            yield return new WaitForSeconds(0.1f);
            // One duration is drawn and used for both legs, for example 1.7 s up and 1.7 s down
            // with the defaults.
            var intervalUpdown = UnityEngine.Random.Range(minIntervalUpdown, maxIntervalUpdown); 
            trans.DOLocalMoveY(upY, intervalUpdown).SetEase(Ease.Linear).OnComplete(()=>
            {
                trans.DOLocalMoveY(downY, intervalUpdown).SetEase(Ease.Linear).OnComplete(HandleOnAnimCompleted);
            });
        }

        private void HandleOnAnimCompleted()
        {
            if (OnAnimCompleted != null)
            {
                OnAnimCompleted(this);
            }
            
            SetCollidersEnabled(true);
        }

        public void Hit()
        {
            if (!useHitAnim)
            {
                animator.Play("enemy_exp");
            }
            else
            {
                animator.Play(hitAnim.name);
            }
            // Kills the running rise or fall tween, so its OnComplete chain does not run and only
            // the new descent reports completion.
            trans.DOKill();
            var intervalUpdown = UnityEngine.Random.Range(minIntervalUpdown, maxIntervalUpdown);
            trans.DOLocalMoveY(downY, intervalUpdown).SetEase(Ease.Linear).OnComplete(HandleOnAnimCompleted);

            if (OnHit != null)
            {
                OnHit(this);
            }
            SetCollidersEnabled(false);
            // Enemies that carry gold also fire GlobalEventsTrigger's mini-game death event.
            if (bonusGold > 0)
            {
                GlobalEventsTrigger.TriggerEventOnMiniGameRatFightZombieDead();
            }
            
        }

        private void SetCollidersEnabled(bool enabled)
        {
            // Includes this object's own colliders as well as those on active children.
            Collider2D[] colliders = GetComponentsInChildren<Collider2D>();
            foreach (Collider2D col in colliders)
            {
                col.enabled = enabled;
            }
        }

        /// <summary>
        /// True only when colliderMask is set and its world-space bounds contain touchedPos; a null
        /// mask gives false.
        /// </summary>
        public bool IsTouchedInMask(Vector3 touchedPos)
        {
            if (colliderMask != null)
            {
                if (colliderMask.bounds.Contains(touchedPos))
                {
                    return true;
                }
            }
            return false;
        }

        private void OnDisable()
        {
            // Stops tweens so a disabled enemy does not keep moving or later raise
            // OnAnimCompleted.
            trans.DOKill();
        }
    }
}
