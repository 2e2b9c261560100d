/*
 * Supplies extra path end points. GetExWaypoints copies the given waypoints and appends the next
 * destination in round-robin order, or returns the input unchanged when there are none. When
 * useChild is set and the array is empty, Start fills destinations from the direct children in
 * hierarchy order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathDestinations : MonoBehaviour
{
    public Transform[] destinations;
    public bool useChild;

    /// <summary>
    /// Starts at -1 so that the first call uses index 0.
    /// </summary>
    private int currentIndex = -1;
    private void Start()
    {
        GetDestinationsFromChilds();
    }

    private void GetDestinationsFromChilds()
    {
        if (!useChild)
        {
            return;
        }

        if (destinations.Length == 0)
        {
            List<Transform> childs = new List<Transform>();
            foreach (Transform child in transform)
            {
                childs.Add(child);
            }

            destinations = childs.ToArray();
        }
    }

    public Vector3[] GetExWaypoints(Vector3[] waypoints)
    {
        if (destinations.Length == 0)
        {
            return waypoints;
        }

        List<Vector3> newWp = new List<Vector3>(waypoints);
        currentIndex++;
        // With 3 destinations, successive calls pick indices 0, 1, 2, 0, 1, and so on.
        if (currentIndex == destinations.Length)
        {
            currentIndex = 0;
        }

        newWp.Add(destinations[currentIndex].position);

        return newWp.ToArray();
    }
}
