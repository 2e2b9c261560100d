using UnityEngine;

/// <summary>
/// On a zombie prefab: its path gets one more end point, taken in turn from the scene's
/// PathDestinations, so zombies line up side by side at the barrier instead of on one spot.
/// </summary>
public class AlignZombies : MonoBehaviour
{
    public Vector3[] GetEndPointWps(Vector3[] waypoints)
    {
        var pathDestinations = FindObjectOfType<PathDestinations>();
        return pathDestinations.GetExWaypoints(waypoints);
    }
}
