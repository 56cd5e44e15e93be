using UnityEngine;

[System.Serializable]
public class Patrol : MonoBehaviour
{
    /// <summary>
    /// Patrol points; Update indexes this array, so it must hold at least currentWaypointIndex + 1
    /// entries.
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
        // The lookup runs before the wrap check, so an index equal to the array length throws
        // before it can be reset to 0.
        currentWaypoint = waypoints[currentWaypointIndex];

        if (currentWaypointIndex == waypoints.Length)
        {
            currentWaypointIndex = 0;
        }
    }
}
