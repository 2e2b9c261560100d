/*
 * Shakes the camera by adding random per-axis offsets to its starting local Euler angles each
 * frame. The range shrinks by decay every frame until it reaches zero, and then the starting
 * angles are restored. A new ShakeCamera call stops the running shake first, and SetDecay changes
 * the shrink rate of a shake already in progress.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    private Vector3 originEulerAngle;
    private float decay;
    private IEnumerator shakeCoroutine;

    void Start()
    {
        // Captured once, so each frame offsets from this value and an interrupted shake does not
        // shift the rest angle.
        originEulerAngle = gameObject.GetComponent<Camera>().transform.localEulerAngles;
    }

    public void ShakeCamera(float decay, float amplitude, Vector3 blockAxis)
    {
        if (shakeCoroutine != null)
        {
            StopCoroutine(shakeCoroutine);
        }

        this.decay = decay;
        shakeCoroutine = Shake(amplitude, blockAxis);
        StartCoroutine(shakeCoroutine);
    }

    IEnumerator Shake(float amplitude, Vector3 blockAxis)
    {
        while (amplitude > 0)
        {
            Vector3 rotationAmount = originEulerAngle;
            // blockAxis scales each axis: 0 freezes it and 1 uses the full range. With amplitude 2
            // and decay 0.5, four frames are shaken.
            rotationAmount.x += UnityEngine.Random.Range(-amplitude, amplitude) * blockAxis.x;
            rotationAmount.y += UnityEngine.Random.Range(-amplitude, amplitude) * blockAxis.y;
            rotationAmount.z += UnityEngine.Random.Range(-amplitude, amplitude) * blockAxis.z;
            transform.localEulerAngles = rotationAmount;

            amplitude -= decay;

            yield return new WaitForEndOfFrame();
        }
        transform.localEulerAngles = originEulerAngle;
    }

    public void SetDecay(float amount)
    {
        decay = amount;
    }
}
