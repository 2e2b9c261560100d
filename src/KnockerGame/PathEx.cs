using UnityEngine;

namespace KnockerGame
{
    /// <summary>
    /// A path of waypoint transforms, read as world positions when a text starts along it; as
    /// children of the spawned text, the path follows wherever it is shown.
    /// </summary>
    public class PathEx : MonoBehaviour
    {
        public Transform[] waypoints;

        public Vector3[] GetWps()
        {
            Vector3[] wps = new Vector3[waypoints.Length];
            for (int i = 0; i < waypoints.Length; i++)
            {
                wps[i] = waypoints[i].position;
            }
            return wps;
        }
    }
}
