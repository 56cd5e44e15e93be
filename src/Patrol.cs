using UnityEngine;

[System.Serializable]
public class Patrol : MonoBehaviour
{
    /// <summary>
    /// Patrol points; Update indexes this array, wrapping an index that has reached its length back
    /// to 0.
    /// </summary>
    public Transform[] waypoints;
    public float speed;

    public Transform currentWaypoint;
    public int currentWaypointIndex;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The wrap check runs before the lookup, so an index equal to the array length reads the
        // first waypoint.
        if (currentWaypointIndex == waypoints.Length)
        {
            currentWaypointIndex = 0;
        }

        currentWaypoint = waypoints[currentWaypointIndex];
    }
}
