/*
 * Computes a ballistic arc between two points under the 2D physics gravity, and either draws it as
 * debug lines or returns it as a list of points. CalculateCurvePathData finds a launch velocity
 * and a flight time. DrawCurvePath and GetCurvePath then sample the arc at 30 even time steps from
 * that data. When the target is lower than the start, both methods swap the endpoints so the arc
 * is always computed from the lower point. GetCurvePath then reverses its list so the points still
 * run from the caller's start.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the launch velocity and the total flight time of one arc.
/// </summary>
public struct CurvePathData {
    readonly public Vector3 initialVelocity;
    readonly public float timeToTarget;

    public CurvePathData(Vector3 initialVelocity, float timeToTarget) {
        this.initialVelocity = initialVelocity;
        this.timeToTarget = timeToTarget;
    }
}

public class HA_MoveHelper {

    private static HA_MoveHelper _Instance;
    public static HA_MoveHelper Instance {
        get {
            if (_Instance == null) {
                _Instance = new HA_MoveHelper();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Read once when the singleton is created, so later changes to Physics2D.gravity do not affect
    /// this instance.
    /// </summary>
    float gravity = Physics2D.gravity.y;

    public void DrawCurvePath(Vector3 from, Vector3 to) {
        var curveData = CalculateCurvePathData(from, to);

        Vector3 previousDrawPoint = from;

        var totalPoints = 30;
        // A descending request is drawn as the matching ascending arc, which gives the same set of
        // lines.
        if(to.y - from.y < 0) {
            DrawCurvePath(to, from);
            return;
        }
        for(int i = 1; i <= totalPoints; i++) {
            float simulationTime = i / (float)totalPoints * curveData.timeToTarget;
            Vector3 displacement = curveData.initialVelocity * simulationTime + Vector3.up * gravity * simulationTime * simulationTime / 2f;
            Vector3 drawPoint = from + displacement;
            Debug.DrawLine(previousDrawPoint, drawPoint, Color.green);
            previousDrawPoint = drawPoint;
        }
    }

    public List<Vector3> GetCurvePath(Vector3 from, Vector3 to, bool IsReverse = false) {
        var curveData = CalculateCurvePathData(from, to);

        Vector3 previousDrawPoint = from;

        var totalPoints = 30;
        if(to.y - from.y < 0) {
            return GetCurvePath(to, from, true);
        }
        List<Vector3> points = new List<Vector3>();
        for(int i = 1; i <= totalPoints; i++) {
            float simulationTime = i / (float)totalPoints * curveData.timeToTarget;
            Vector3 displacement = curveData.initialVelocity * simulationTime + Vector3.up * gravity * simulationTime * simulationTime / 2f;
            Vector3 drawPoint = from + displacement;
            // The list gets the previous point at each step, so its first entry is from and the
            // last sampled point is left out; to is appended after the loop, giving 31 points.
            points.Add(previousDrawPoint);
            previousDrawPoint = drawPoint;
        }
        points.Add(to);
        if(IsReverse) {
            points.Reverse();
        }
        return points;
    }

    private CurvePathData CalculateCurvePathData(Vector3 from, Vector3 to) {
        float displacementY = to.y - from.y;
        // Puts the apex 20% higher than the target, so the arc overshoots and then drops onto it.
        // For a rise of 5, displacementY becomes 6 while rise stays 5.
        displacementY += displacementY * 0.2f;
        float rise = to.y - from.y;

        Vector3 displacementXZ = new Vector3(to.x - from.x, 0, to.z - from.z);
        // Time up to the apex plus time falling back down to the target. With gravity -9.81, a
        // rise of 5 and an apex of 6 give sqrt(12/9.81) + sqrt(2/9.81), about 1.106 + 0.452 =
        // 1.557 s.
        float time = Mathf.Sqrt(-2 * displacementY / gravity) + Mathf.Sqrt(2 * (rise - displacementY) / gravity);

        // The vertical speed that just reaches the apex, for example sqrt(2 * 9.81 * 6), about
        // 10.85.
        Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * displacementY);
        // Two points at the same height give no flight time: the path is then the straight line.
        Vector3 velocityXZ = time > 0 ? displacementXZ / time : Vector3.zero;

        // The vertical part is flipped to point against gravity, and the horizontal distance is
        // spread evenly over the flight time.
        return new CurvePathData(velocityXZ + velocityY * -Mathf.Sign(gravity), time);
    }

}
