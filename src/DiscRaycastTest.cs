/*
 * Per-frame version of the disc bounce, driven by a CharacterController. It uses the same
 * layer-13-excluding raycast and the same stored-reflection bounce, and it draws debug rays for
 * the current hit and the reflected path. Return to the player has no states: while the right
 * mouse button is held and a ray toward the player strikes the player, the disc flies straight at
 * them.
 */
using UnityEngine;

[System.Serializable]
public class DiscRaycastTest : MonoBehaviour
{
	public Vector3 direction;
	public float speed;
	public Vector3 reflectedDirection;
	public CharacterController characterController;
	public Transform discModel;
	public GameObject player;
	public ThrowDisc1 discLuancherScript;
	public bool DiscHitWall;
	public bool activated = true;
	public GameObject deadDisc;
	public GameObject target;
	public GameObject normalDisc;
	public float reflectDistance;
	
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		discLuancherScript = (ThrowDisc1)GameObject.FindGameObjectWithTag("DiscLauncher").GetComponent("ThrowDisc1");
	}
	
	void Update ()
	{
		if(activated)
		{
			
			// A zero direction ends the disc and lets the launcher throw again.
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
				// Red ray shows the distance to the surface ahead in the scene view.
				Debug.DrawRay(transform.position, direction * hit.distance, Color.red);
				if(hit.distance <= reflectDistance)
				{
					if(hit.transform.tag == "Solid")
					{
						DiscHitWall = true;
						
						direction = reflectedDirection;
					}
					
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
						direction = reflectedDirection;
						hit.transform.gameObject.SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			else
			{
				// With nothing ahead, the disc takes the stored reflection.
				direction = reflectedDirection;
			}
			
			// A missed ray leaves a zero normal, which makes the reflection equal the direction
			// itself.
			reflectedDirection = Vector3.Reflect(direction, hit.normal).normalized;
			RaycastHit secondHit = new RaycastHit();
			
			if(Physics.Raycast(hit.point, reflectedDirection, out secondHit))
			{
				// Green ray shows where the next bounce would go.
				Debug.DrawRay(hit.point, reflectedDirection * secondHit.distance, Color.green);
			}
			
			// Unit vector from the disc toward the player.
			Vector3 targetDirection = (player.transform.position - transform.position).normalized;
			RaycastHit targetingHit = new RaycastHit();
			
			int layerMask2 = 1 << 12;
			// Layer 12 is left out of the line-of-sight test.
			layerMask2 = ~layerMask2;
			
			if(Physics.Raycast(transform.position, targetDirection, out targetingHit, Mathf.Infinity, layerMask2))
			{
				// Both a clear line and a held right mouse button are needed, and only for the
				// frames they hold.
				if(targetingHit.transform.tag == "Player" && Input.GetMouseButton(1))
					direction = targetDirection;
			}
	
			direction.z = 0;
			// Movement is frame-rate scaled by Time.deltaTime.
			characterController.Move(direction * speed * Time.deltaTime);
			
			discModel.LookAt(hit.point);
		}
	}

	/// <summary>
	/// Unlike DiscFixedUpdate, this also turns off the disc's collider and shows the target object.
	/// </summary>
	void Deactivated()
	{
		collider.enabled = false;
		deadDisc.rigidbody.isKinematic = false;
		deadDisc.rigidbody.useGravity = true;
		deadDisc.rigidbody.velocity = characterController.velocity;
		
		deadDisc.renderer.enabled = true;
		target.renderer.enabled = true;
		
		activated = false;
	}
	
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
