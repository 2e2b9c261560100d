/*
 * Spins two circle objects about their z axis at separate rates in degrees per second while
 * enabled; the default speeds turn them in opposite directions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetCircle : MonoBehaviour
{
    public GameObject innerCircle;
    public GameObject outerCircle;

    public float innerSpeed = 1f;
    public float outerSpeed = -1f;

    private Coroutine rotateRoutine;

    private void OnEnable() {
        rotateRoutine = StartCoroutine(RotateCircle());
    }

    IEnumerator RotateCircle(){
        while (true) {
            innerCircle.transform.Rotate(Vector3.forward, innerSpeed * Time.deltaTime);
            outerCircle.transform.Rotate(Vector3.forward, outerSpeed * Time.deltaTime);
            // Runs one step per frame after rendering; with innerSpeed 1, the inner circle turns
            // one degree per second.
            yield return new WaitForEndOfFrame();
        } 
    }

    private void OnDisable() {
        // Stopping the loop here keeps a later re-enable from running two rotation loops at once.
        if (rotateRoutine != null) {
            StopCoroutine(rotateRoutine);
            rotateRoutine = null;
        }
    }
}
