/*
 * Moves an object toward the player with a string state machine. "FindPlayer" plans a path,
 * "FollowPath" walks its waypoints and switches to chasing when a ray reaches the player, and
 * "ChasePlayer" moves straight at the player until the ray is blocked. The state must start as one
 * of these values, or no branch runs.
 */
using UnityEngine;

[System.Serializable]
public class FollowPath : MonoBehaviour
{
	public float speed;
	public Transform player;
	public LoPolyAStar aStar;
	public Vector3[] pathPoints;
	public Vector3 direction;
	public int currentPathNode;
	public float pathRefreshRate;
	public string state;
	public Vector3 rayDirection;
	public RaycastHit playerCheck;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The player is looked up again each frame, and rayDirection points to it.
		player = GameObject.FindGameObjectWithTag("Player").transform;
		rayDirection = (player.position - transform.position).normalized;
		
		if(state == "FindPlayer")
		{
			// Index 0 is the path start at the object's own position, so walking begins at index
			// 1.
			currentPathNode = 1;
			FindPath();

			state = "FollowPath";
		}
		else if(state == "FollowPath")
		{
			if(pathPoints.Length != 0)
			{
				direction = (pathPoints[currentPathNode] - transform.position).normalized;
				transform.Translate(direction * Time.deltaTime * speed);
				
				// Within 0.1 units the next waypoint is taken; after the last one the path is
				// planned again.
				if(Vector3.Distance(transform.position, pathPoints[currentPathNode]) < 0.1f)
				{
					if(currentPathNode < pathPoints.Length-1)
						currentPathNode++;
					else
						state = "FindPlayer";
				}
			}
					
			if(player != null)
			{
				if(Physics.Raycast(transform.position, rayDirection, out playerCheck))
				{
					if(playerCheck.transform.tag == "Player")
						state = "ChasePlayer";
				}
			}
		}
		
		else if(state == "ChasePlayer")
		{
			// Translate uses local axes by default, so this world-space vector is applied relative
			// to the object's rotation.
			transform.Translate(rayDirection * Time.deltaTime * speed);
			
			if(player != null)
			{
				if(Physics.Raycast(transform.position, rayDirection, out playerCheck))
				{
					if(playerCheck.transform.tag != "Player")
						state = "FindPlayer";
				}
			}
		}
	}
	
	void FindPath ()
	{
		// Converts the pathfinder's result into a Vector3 array.
		pathPoints = (Vector3[])aStar.FindPath(transform.position, player.position).ToBuiltin(typeof(Vector3));
	}
}
