/*
 * An end-of-game notification dialog. ShowUp opens it and plays its ShowUp animation, then closes
 * it two seconds after the clip's length in unscaled time. Awake caches the components on Instance
 * for the static coroutine.
 */
using System.Collections;
using UnityEngine;

public class NotificationEndGame : Dialog<NotificationEndGame>
{
    private CanvasGroup canvasGroup;
    private Animator animator;
    protected override void Awake()
    {
        base.Awake();
        Instance.canvasGroup = Instance.GetComponent<CanvasGroup>();
        Instance.animator = Instance.GetComponent<Animator>();
    }

    public static IEnumerator ShowUp()
    {
        Open();
        yield return Instance.StartCoroutine(CountNumber());
    }

    static IEnumerator CountNumber()
    {
        Instance.canvasGroup.alpha = 1;
        Instance.animator.Play("ShowUp", -1, 0f);
        // The animator takes the new state on its next update, so its length is read a frame later.
        yield return null;
        // Realtime waiting keeps this timing even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(Instance.animator.GetCurrentAnimatorStateInfo(0).length + 2f);
        Hide();
    }

    public static void Hide()
    {
        Close();
    }

    public override void OnBackPressed()
    {
    }

    protected override void OnDestroy()
    {
        StopAllCoroutines();
    }
}
