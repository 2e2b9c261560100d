/*
 * Adds deltaTime every frame. Once the elapsed time exceeds a random interval drawn between
 * intervalRange.x and intervalRange.y, it draws a new interval, resets the timer and restarts
 * animationName on one randomly chosen Animator.
 */
using UnityEngine;

public class RandomPlayAnimationControl : MonoBehaviour
{
    public Animator[] animators;
    public Vector2 intervalRange;
    public string animationName;

    private float timeElapsed;
    private float interval;

    private void Start()
    {
        CalculateInterval();
    }

    private void Update()
    {
        PlayingEffect();
        timeElapsed += Time.deltaTime;
    }

    private void PlayingEffect()
    {
        if (timeElapsed <= interval)
        {
            return;
        }

        CalculateInterval();
        timeElapsed = 0;
        StartEffect();
    }

    private void CalculateInterval()
    {
        interval = UnityEngine.Random.Range(intervalRange.x, intervalRange.y);
    }

    private void StartEffect()
    {
        // The integer Range excludes its maximum. If the chosen object is inactive, this round is
        // skipped with no retry.
        var index = Random.Range(0, animators.Length);
        var animator = animators[index];
        if (!animator.gameObject.activeSelf)
        {
            return;
        }

        animator.Play(animationName, -1, 0f);
    }
}
