/*
 * Each time the object is enabled, waits for the average duration of the first clip in its
 * Animator controller, then hands the object to SpawnerManager.Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDisableAnimator : MonoBehaviour
{
    protected Animator animator;
    protected float animatorDuration;

    protected void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
        // Only the first clip's length is used, and an empty clip list makes this index throw.
        animatorDuration = animator.runtimeAnimatorController.animationClips[0].averageDuration;
    }

    protected virtual void OnEnable()
    {
        StartCoroutine(Disable());
    }

    protected IEnumerator Disable()
    {
        yield return new WaitForSeconds(animatorDuration);
        Hide();
    }

    protected virtual void Hide()
    {
        SpawnerManager.Instance.Destroy(gameObject);
    }
}
