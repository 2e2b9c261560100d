/*
 * Replays one Animator state from its start, waiting a random time between plays. Start finds the
 * Animator and launches a coroutine that plays, waits, then starts a fresh copy of itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorSequencePlay : MonoBehaviour
{
    public string animationName;

    public Vector2 intervalRange;

    Animator animator;


    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        if (animator == null) { Debug.LogError("Animator is null!"); return; }
        StartCoroutine(PlayAnimation());
    }

    IEnumerator PlayAnimation()
    {
        float interval = GetRandomInterval();
        // Layer -1 with normalized time 0 restarts the named state from its beginning even while
        // it is already playing.
        animator.Play(animationName, -1, 0);
        yield return new WaitForSeconds(interval);

        StartCoroutine(PlayAnimation());
    }

    float GetRandomInterval()
    {
        return UnityEngine.Random.Range(intervalRange.x, intervalRange.y);
    }
}
