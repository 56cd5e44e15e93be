/*
 * Moves a thrown disc through each physics step along a direction vector. It bounces the disc off
 * tagged colliders found by a forward raycast, and on request steers it back to the player. Start
 * looks up the pathfinder, the player and the launcher by tag. Update switches state to
 * "ReturnToPlayer" when the return input is pressed and a path exists, and FixedUpdate then acts
 * on that state. Each step also stores the reflection of the current direction about the surface
 * ahead, and the disc takes that stored direction on a later step once it is within
 * reflectDistance of a surface.
 */
using UnityEngine;

[System.Serializable]
public class DiscFixedUpdate : MonoBehaviour
{
	/// <summary>
	/// Travel direction; a zero vector makes the next physics step give the throw back to the
	/// launcher and destroy the disc.
	/// </summary>
	public Vector3 direction;
	public float speed;
	/// <summary>
	/// Written at the end of every active FixedUpdate from the latest ray hit, and read on a later
	/// step when a bounce happens.
	/// </summary>
	public Vector3 reflectedDirection;
	public Transform discModel;
	public GameObject player;
	public ThrowDisc1 discLuancherScript;
	public bool DiscHitWall;
	/// <summary>
	/// Deactivated sets this false, after which FixedUpdate moves nothing.
	/// </summary>
	public bool activated = true;
	public GameObject deadDisc;
	public GameObject normalDisc;
	public float reflectDistance;
	public LoPolyAStar astar;
	public Vector3[] pathPoints;
	/// <summary>
	/// Compared as a string against "ReturnToPlayer" and "FollowPath"; any other value leaves plain
	/// bouncing movement.
	/// </summary>
	public string state = "Normal";
	
	void Start ()
	{
		// The objects tagged "Astar", "Player" and "DiscLauncher" must exist when Start runs.
		astar = (LoPolyAStar)GameObject.FindGameObjectWithTag("Astar").GetComponent("LoPolyAStar");
		player = GameObject.FindGameObjectWithTag("Player");
		discLuancherScript = (ThrowDisc1)GameObject.FindGameObjectWithTag("DiscLauncher").GetComponent("ThrowDisc1");
	}
	
	void Update ()
	{
		// Raw axis must be exactly 1, so only a fully pressed trigger counts.
		if(Input.GetMouseButtonDown(1) || Input.GetAxisRaw("LeftTrigger") == 1)
		{
			// Return is requested only if the pathfinder gives a non-empty path from the disc to
			// the player.
			if(astar.FindPath(transform.position, player.transform.position).length != 0)
				state = "ReturnToPlayer";
		}
	}
	
	void FixedUpdate ()
	{
		if(activated)
		{
			if(direction == Vector3.zero)
			{
				discLuancherScript.canThrowDisc = true;
				Destroy(gameObject);
			}
			RaycastHit hit = new RaycastHit();
			
			int layerMask = 1 << 13;
	
			// This would cast rays only against colliders in layer 13.
			// But instead we want to collide against everything except layer 13. The ~ operator does this, it inverts a bitmask.
			layerMask = ~layerMask;
			
			if(Physics.Raycast(transform.position, direction, out hit, Mathf.Infinity, layerMask)) 
			{
				// Farther hits change nothing here; with reflectDistance 0.5, a wall 2 units away
				// only updates the aim below.
				if(hit.distance <= reflectDistance)
				{
					if(hit.transform.tag == "Solid")
					{
						DiscHitWall = true;
						
						direction = reflectedDirection;
					}
					
					// Wedge hits snap the disc to the wedge's parent and round each axis, so a
					// reflected (0.7, 0.71, 0) becomes (1, 1, 0), whose length of about 1.41 makes
					// the disc move that much faster.
					if(hit.transform.tag == "Wedge")
					{
						DiscHitWall = true;
						
						transform.position = hit.transform.parent.transform.position;
						direction = new Vector3(Mathf.Round(reflectedDirection.x), Mathf.Round(reflectedDirection.y), Mathf.Round(reflectedDirection.z));
					}
					else if(hit.transform.tag == "Player")
					{
						discLuancherScript.canThrowDisc = true;
						
						Destroy (gameObject);
					}
					else if(hit.transform.tag == "Enemy")
					{
						// Enemies bounce the disc like walls and are sent "Disable", which they
						// may ignore.
						direction = reflectedDirection;
						hit.transform.gameObject.SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			else
			{
				direction = reflectedDirection;
			}
			
			// On a miss hit.normal is zero, and reflecting about a zero normal returns the
			// direction unchanged; a direction (1,0,0) against normal (-1,0,0) gives (-1,0,0).
			reflectedDirection = Vector3.Reflect(direction, hit.normal).normalized;
			RaycastHit secondHit = new RaycastHit();
			
			if(Physics.Raycast(hit.point, reflectedDirection, out secondHit))
			{
			}
	
			// Keeps movement in the x-y plane.
			direction.z = 0;
			
			discModel.LookAt(hit.point);
			
			if(state == "ReturnToPlayer")
			{
				// The line-of-sight ray ignores layer 12.
				int layerMask2 = 1 << 12;
				layerMask2 = ~layerMask2;

				RaycastHit returnHit = new RaycastHit();
				Vector3 returnDirection = (player.transform.position - transform.position).normalized;
				if(Physics.Raycast(transform.position, returnDirection, out returnHit, Mathf.Infinity, layerMask2))
				{
					// With a clear line to the player the disc flies straight; otherwise it asks
					// for waypoints and needs at least two, since index 1 is the first one
					// followed.
					if(returnHit.transform.tag == "Player")
						direction = returnDirection;
					else
					{
						pathPoints = (Vector3[])astar.FindPath(transform.position, player.transform.position).ToBuiltin(typeof(Vector3));
						if(pathPoints.Length > 1)
							state = "FollowPath";
					}
				}
				
				discModel.LookAt(returnHit.point);
			}
			else if(state == "FollowPath")
			{
				// Index 0 is the path start; a path of fewer than two points is never followed.
				direction = (pathPoints[1] - transform.position).normalized;
				discModel.LookAt(pathPoints[1]);
				
				// Within 0.2 units the path is rebuilt from here, making index 1 the next waypoint
				// again; with no path left the disc goes back to looking for the player.
				if(Vector3.Distance(transform.position, pathPoints[1]) < 0.2f)
				{
					pathPoints = (Vector3[])astar.FindPath(transform.position, player.transform.position).ToBuiltin(typeof(Vector3));
					if(pathPoints.Length < 2)
						state = "ReturnToPlayer";
				}
			}
			
			// One step moves direction × speed × fixedDeltaTime, e.g. 10 × 0.02 = 0.2 units for a
			// unit direction.
			rigidbody.MovePosition(rigidbody.position + direction * speed * Time.fixedDeltaTime);
		}
	}
	
	/// <summary>
	/// Hands motion to the dead disc as a falling rigidbody with this disc's velocity and stops all
	/// further movement here.
	/// </summary>
	void Deactivated()
	{
		deadDisc.rigidbody.isKinematic = false;
		deadDisc.rigidbody.useGravity = true;
		deadDisc.rigidbody.velocity = rigidbody.velocity;
		
		deadDisc.renderer.enabled = true;
		
		activated = false;
	}
	
	/// <summary>
	/// Overwrites the travel direction with a unit axis direction.
	/// </summary>
	void SendUpwards ()
	{
		direction = new Vector3(0,1,0);
	}
	
	void SendDownWards ()
	{
		direction = new Vector3(0,-1,0);
	}
	
	void SendLeft ()
	{
		direction = new Vector3(-1,0,0);
	}
	
	void SendRight ()
	{
		direction = new Vector3(1,0,0);
	}
}
