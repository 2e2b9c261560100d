/*
 * Plays a three-step countdown on a dialog, then a final show-up animation, and closes it. ShowUp
 * opens the dialog and waits on CountNumber. For each step, CountNumber swaps in a sprite from
 * imageTextNumbers, starts a fade-and-shrink tween and plays the matching readySounds entry.
 * Callers can yield on ShowUp to wait until the dialog hides.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NotificationReadyGame : Dialog<NotificationReadyGame>
{
  [Header("References")]
  public Image imageTextNotification;

  [Header("Image Text Number")]
  public Sprite[] imageTextNumbers;

  [Header("Sounds")]
  public AudioClipExtend[] readySounds;

  private CanvasGroup canvasGroup;

  private Animator animator;

  protected override void Awake()
  {
    base.Awake();

    // Caches the components on the singleton instance, because CountNumber and ShowNumberImage
    // read them later.
    Instance.canvasGroup = Instance.GetComponent<CanvasGroup>();
    Instance.animator = Instance.GetComponent<Animator>();
  }

  public static IEnumerator ShowUp()
  {
    Open();

    // Starting the countdown on the instance ties it to the dialog, so OnDisable can stop it.
    yield return Instance.StartCoroutine(CountNumber());
  }

  static IEnumerator CountNumber()
  {
    Instance.canvasGroup.alpha = 1f;
    Instance.imageTextNotification.gameObject.SetActive(true);

    float intervalCountNumber = 0.8f;
    var sounds = Instance.readySounds;

    // Indices run 2, 1, 0, so imageTextNumbers needs at least three sprites and readySounds at
    // least four, with index 3 for the final cue.
    ShowNumberImage(2, intervalCountNumber);
    SoundManager.Instance.PlaySound(sounds[2].clip, sounds[2].volumeScale);
    yield return new WaitForSeconds(intervalCountNumber);

    ShowNumberImage(1, intervalCountNumber);
    SoundManager.Instance.PlaySound(sounds[1].clip, sounds[1].volumeScale);
    yield return new WaitForSeconds(intervalCountNumber);

    ShowNumberImage(0, intervalCountNumber);
    SoundManager.Instance.PlaySound(sounds[0].clip, sounds[0].volumeScale);
    yield return new WaitForSeconds(intervalCountNumber);

    Instance.animator.Play("ShowUp", -1, 0);
    SoundManager.Instance.PlaySound(sounds[3].clip, sounds[3].volumeScale);
    // Waits for the layer 0 state length plus one second; for example, a 1.5 s clip gives 2.5 s
    // before Hide.
    yield return new WaitForSeconds(Instance.animator.GetCurrentAnimatorStateInfo(0).length + 1);
    Hide();
  }

  static void ShowNumberImage(int index, float fadeoutDuration)
  {
    // Zero-duration tweens restore full alpha and scale, undoing the previous step's fade-out
    // before the new sprite shows.
    Instance.imageTextNotification.DOFade(1f, 0f);
    Instance.imageTextNotification.rectTransform.DOScale(Vector3.one, 0f);

    Instance.imageTextNotification.sprite = Instance.imageTextNumbers[index];

    // Fade and shrink last the whole 0.8 s interval, so each number vanishes just as the next
    // appears.
    Instance.imageTextNotification.DOFade(0f, fadeoutDuration);
    Instance.imageTextNotification.rectTransform.DOScale(Vector3.zero, fadeoutDuration);
  }

  public static void Hide()
  {
    Close();
  }

  /// <summary>
  /// The empty override makes back presses do nothing during the countdown.
  /// </summary>
  public override void OnBackPressed()
  {

  }

  void OnDisable()
  {
    // Stops the sequence if the dialog is disabled midway, so Hide is not reached later.
    StopAllCoroutines();
  }
}
