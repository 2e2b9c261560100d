/*
 * Flips the object's RectTransform horizontally so it faces the way it last moved along x. A
 * coroutine started on each enable samples the position every 0.1 seconds.
 */
using System.Collections;
using UnityEngine;

public class UIAutoFaceHorizontalMoveDirection : MonoBehaviour
{
    Vector3 lastPosition;

    void OnEnable()
    {
        lastPosition = gameObject.transform.position;
        StartCoroutine(IECheckHorizontalSide());
    }

    IEnumerator IECheckHorizontalSide()
    {
        while (true)
        {
            var deltaPosition = (Vector2)(gameObject.transform.position - lastPosition);
            deltaPosition.Normalize();

            var newScale = (Vector2)gameObject.GetComponent<RectTransform>().localScale;
            // Any x change of zero or more, including standing still, gives 1, so the x scale
            // becomes positive.
            var turnValue = deltaPosition.x < 0 ? -1 : 1;
            newScale.x = Mathf.Abs(newScale.x) * turnValue;

            gameObject.GetComponent<RectTransform>().localScale = newScale;
            lastPosition = gameObject.transform.position;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
