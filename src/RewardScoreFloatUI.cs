/*
 * Floating score label that drifts in a random horizontal direction and slows to a stop over a set
 * time. It destroys itself when its Animation clip ends, and needs both Animation and Rigidbody
 * components on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardScoreFloatUI : MonoBehaviour
{
    [Header("Float animation")]
    public float floatSpeed = 3f;
    public float animationDuration = 1f;

    [Header("Texts")]
    public Text TextScore;

    private float timer;

    private Rigidbody rgBody;
    private Vector3 originVelocity;

    private void Start()
    {
        // The lifetime equals the clip length, which is separate from animationDuration; the
        // object may be destroyed before or after the drift ends.
        Destroy(gameObject, gameObject.GetComponent<Animation>().clip.length);
        rgBody = gameObject.GetComponent<Rigidbody>();

        SetFloatAnimationSpeed();
    }

    private void SetFloatAnimationSpeed()
    {
        var vel = UnityEngine.Random.insideUnitCircle.normalized;
        // The 2D direction maps onto the XZ plane, so the drift stays level with no vertical
        // movement.
        originVelocity = new Vector3(vel.x, 0, vel.y);
    }

    private void Update()
    {
        // After the duration passes, velocity is no longer updated and keeps its last value, which
        // is near zero.
        if (timer >= animationDuration)
        {
            return;
        }

        // Speed falls linearly from floatSpeed to 0. For example, with floatSpeed 3 and a duration
        // of 1, a timer of 0.5 gives a speed of 1.5.
        var currentSpeed = Mathf.Lerp(floatSpeed, 0, timer / animationDuration);
        rgBody.velocity = originVelocity * currentSpeed;
        timer += Time.deltaTime;
    }

    public void SetText(string text)
    {
        TextScore.text = text;
    }
}
