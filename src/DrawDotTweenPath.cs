/*
 * Provides gizmo drawing for the waypoints of the DOTweenPath on the same object and for its
 * PathDestinations targets. It also adds two editor buttons that unparent the children and later
 * put them back.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(DOTweenPath))]
public class DrawDotTweenPath : MonoBehaviour
{
    public bool IsShowPath = true;
    /// <summary>
    /// Children unparented by DetachChild; as a private non-serialized field it lives only in
    /// memory.
    /// </summary>
    private List<Transform> childs = new List<Transform>();

    private void OnDrawGizmos()
    {
    }

    private void DrawDotPaths()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(gameObject.transform.position, new Vector3(0.5f, 0.5f, 0.2f));

        List<Vector3> wayPoints = gameObject.GetComponent<DOTweenPath>().wps;
        // Waypoints are drawn as world positions: with three points, lines run object to w0, w0 to
        // w1, w1 to w2, and each gets a sphere.
        for (int i = 0; i < wayPoints.Count; i++)
        {
            Gizmos.color = Color.yellow;
            if (i == 0)
            {
                Gizmos.DrawLine(gameObject.transform.position, wayPoints[0]);
            }

            if (i < wayPoints.Count - 1)
            {
                Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
            }

            Gizmos.color = Color.green;
            Gizmos.DrawSphere(wayPoints[i], 0.2f);
        }
    }

    private void DrawDestinations()
    {
        if (gameObject.GetComponent<PathDestinations>() == null)
        {
            return;
        }

        if (gameObject.GetComponent<DOTweenPath>() == null)
        {
            return;
        }

        DOTweenPath tweenPath = gameObject.GetComponent<DOTweenPath>();
        List<Vector3> wayPoints = tweenPath.wps;
        // At least one waypoint is needed because every destination line starts from the last one.
        if (wayPoints.Count <= 0)
        {
            return;
        }

        Transform[] destinations = gameObject.GetComponent<PathDestinations>().destinations;
        for (int i = 0; i < destinations.Length; i++)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(wayPoints[wayPoints.Count - 1], destinations[i].position);

            Gizmos.color = Color.green;
            Gizmos.DrawSphere(destinations[i].position, 0.2f);
        }
    }

    #region EDITOR TOOLS

    [EditorButton]
    public void DetachChild()
    {
        // Clearing first means ReAttachChild restores only the children from the latest detach.
        if (childs.Count > 0)
        {
            childs.Clear();
        }

        // Children are copied out before unparenting, since changing a parent while enumerating
        // the transform would alter the enumeration.
        foreach (Transform child in gameObject.transform)
        {
            childs.Add(child);
        }

        foreach (Transform child in childs)
        {
            child.parent = null;
        }
    }

    [EditorButton]
    public void ReAttachChild()
    {
        foreach (Transform child in childs)
        {
            child.transform.parent = gameObject.transform;
        }

        childs.Clear();
    }

    #endregion EDITOR TOOLS
}
