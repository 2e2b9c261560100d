/*
 * Measures distances with the Manhattan metric, the sum of absolute differences on each axis. It
 * uses this for single positions, waypoint paths and the search for the nearest transform. A
 * path's length is summed over consecutive pairs of waypoints and scaled by 100. GetMoveDuration
 * divides that scaled length by speed, so speed must be given in the same scaled units.
 */
using System.Collections.Generic;
using UnityEngine;

public class HA_SpaceHelper {

    private static HA_SpaceHelper _Instance;
    public static HA_SpaceHelper Instance {
        get {
            if (_Instance == null) {
                _Instance = new HA_SpaceHelper();
            }
            return _Instance;
        }
    }

    public float GetDistanceMahattan(Vector3 startPosition, Vector3 endPosition) {
        return Mathf.Abs(startPosition.x - endPosition.x) + Mathf.Abs(startPosition.y - endPosition.y) + Mathf.Abs(startPosition.z - endPosition.z);
    }

    public float GetMoveDuration(float speed, List<Vector2> waypoints) {
        float totalDistance = GetTotalDistanceOfWaypoints(waypoints);
        // A speed of zero gives infinity, or NaN when the path has zero length.
        return totalDistance / speed;
    }

    public float GetMoveDuration(float speed, List<Vector3> waypoints) {
        float totalDistance = GetTotalDistanceOfWaypoints(waypoints);
        return totalDistance / speed;
    }

    public float GetTotalDistanceOfWaypoints(List<Vector2> waypoints) {
        float totalDistance = 0;
        // Lists with fewer than two waypoints give 0. For (0,0), (1,2), (1,3) the sum is 3 + 1 =
        // 4, which becomes 400.
        for(int i = 0; i < waypoints.Count - 1; i++) {
            totalDistance += Instance.GetDistanceMahattan(waypoints[i + 1], waypoints[i]);
        }
        totalDistance *= 100;
        return totalDistance;
    }

    public float GetTotalDistanceOfWaypoints(List<Vector3> waypoints) {
        float totalDistance = 0;
        for(int i = 0; i < waypoints.Count - 1; i++) {
            totalDistance += Instance.GetDistanceMahattan(waypoints[i + 1], waypoints[i]);
        }
        totalDistance *= 100;
        return totalDistance;
    }

    public Transform GetNearestTransform(Vector2 destination, Transform[] positions) {
        // positions must not be empty. The first entry seeds the best match, and the strict
        // comparison keeps the earliest transform on ties.
        Transform result = positions[0];
        float prev = GetDistanceMahattan(positions[0].position, destination);
        float dist = float.MaxValue;

        for(int i = 0; i < positions.Length; i++) {
            // destination is widened to a Vector3 with z = 0, so the z position of each transform
            // adds to its distance.
            dist = GetDistanceMahattan(positions[i].position, destination);
            if(dist < prev) {
                result = positions[i];
                prev = dist;
            }
        }

        return result;
    }
}
