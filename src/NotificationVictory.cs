/*
 * Shows a victory dialog that plays a one-shot Spine animation, enables a particle effect halfway
 * through, and closes two seconds after the animation time. ShowUp opens the dialog and waits on
 * CountNumber, so callers can yield until it hides.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using Spine;

public class NotificationVictory : Dialog<NotificationVictory>
{
  [Header("References")]
  public SkeletonGraphic spineAnimation;

  [SpineAnimation]
  public string animationShowUp;

  public GameObject particleEffect;

  #region Dialog

  CanvasGroup canvasGroup;

  protected override void Awake()
  {
    base.Awake();

    // Particles start hidden, and only IEEnableParticleEffect turns them on.
    Instance.particleEffect.SetActive(false);

    Instance.canvasGroup = Instance.GetComponent<CanvasGroup>();
  }

  public static IEnumerator ShowUp()
  {
    Open();

    yield return Instance.StartCoroutine(CountNumber());
  }

  static IEnumerator CountNumber()
  {
    Instance.canvasGroup.alpha = 1f;

    var animation = Instance.spineAnimation.AnimationState
    .SetAnimation(1, Instance.animationShowUp, false);
    // Multiplies the animation end by the time scale; for example, an end of 2 s at scale 1 gives
    // particles at 1 s and Hide at 4 s.
    float animationTime = animation.AnimationEnd * Instance.spineAnimation.AnimationState.TimeScale;

    Instance.StartCoroutine(IEEnableParticleEffect(animationTime * 0.5f));

    // Realtime waits keep this timing independent of Time.timeScale.
    yield return new WaitForSecondsRealtime(animationTime + 2);
    Hide();
  }

  static IEnumerator IEEnableParticleEffect(float delay)
  {
    yield return new WaitForSecondsRealtime(delay);

    Instance.particleEffect.SetActive(true);
  }

  public static void Hide()
  {
    Close();
  }

  public override void OnBackPressed()
  {

  }

  #endregion
}
