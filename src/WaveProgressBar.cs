/*
 * Moves a thumb along a frame to show wave progress. Awake hides the bar, subscribes to events and
 * records the frame's left and right world x. Each progress value maps linearly between those
 * edges. The thumb is tweened at a speed that would cross the whole frame in the event's interval.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WaveProgressBar : MonoBehaviour {

    [SerializeField]
    public Image frame;

    [SerializeField]
    public Image thumb;

    private CanvasGroup canvasGroup;
    private float leftX, rightX;

    private float speed;

    public Animator avatarWaveAnim;
    private float delayAvatarWaveAnim = 0.7f;

    // Use this for initialization
    void Awake () {
        canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;

        EventManager.Instance.AddListener<OnWaveProgressChanged>(HandleOnWaveProgressChanged);
        EventManager.Instance.AddListener<OnShowUpReadyEnd>(HandleOnShowUpReadyEnd);

        var fourCornersArray = new Vector3[4];
        frame.rectTransform.GetWorldCorners(fourCornersArray);
        // GetWorldCorners fills corners as bottom-left, top-left, top-right, bottom-right, so
        // indexes 0 and 3 give the left and right edges.
        leftX = fourCornersArray[0].x;
        rightX = fourCornersArray[3].x;
       
    }

    void HandleOnShowUpReadyEnd(OnShowUpReadyEnd eventParam)
    {
        PlayAnim();
    }

    public void PlayAnim()
    {
        avatarWaveAnim.Play("waveprogress_skull_eyes");
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnShowUpReadyEnd>(HandleOnShowUpReadyEnd);
        EventManager.Instance.RemoveListener<OnWaveProgressChanged>(HandleOnWaveProgressChanged);
    }

    private bool isOneDirection = true;

    void HandleOnWaveProgressChanged(OnWaveProgressChanged eventParam)
    {
        float currentProgress = eventParam.newProgress;
        float timeInterval = eventParam.minIntervalWaves;

        speed = System.Math.Abs(rightX - leftX) / timeInterval;

        Vector3 nextPos = thumb.transform.position;
        // With leftX 0, rightX 200 and progress 0.25, x is 50.
        nextPos.x = ((1f - currentProgress) * leftX) + (currentProgress * rightX);
        if (isOneDirection)
        {
            // An equal position also returns here, so no zero-length tween starts.
            if (nextPos.x <= thumb.transform.position.x)
            {
                return;
            }
        }
        
        nextPos.x = Mathf.Clamp(nextPos.x, leftX, rightX);

        // Keeps a constant speed: if crossing 200 units takes 4 seconds, moving 50 units takes 1
        // second.
        float duration = System.Math.Abs(nextPos.x - thumb.transform.position.x) / speed;

        thumb.transform.DOMoveX(nextPos.x, duration)
            .SetEase(Ease.Linear);
    }

    public void EnableWaveProgressBar()
    {
        canvasGroup.alpha = 0f;
        canvasGroup.DOFade(1f, 1.0f);
    }
}
