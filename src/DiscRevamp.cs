/*
 * Drives a disc forward along its own facing each frame through a CharacterController, steering it
 * only by turning its transform. When the disc is within 0.1 units of a "Solid" surface, it turns
 * toward the point the previous frame's reflected ray struck, because discReflectedHit is
 * refreshed only after that check. Reaching the player ends the disc and lets the launcher throw
 * again.
 */
using UnityEngine;

[System.Serializable]
public class DiscRevamp : MonoBehaviour
{
	public CharacterController controller;
	public float speed;
	public Transform player;
	public RaycastHit discHit;
	public RaycastHit discReflectedHit;
	public ThrowDisc1 throwScript;
	
	// Use this for initialization
	void Start ()
	{
		controller = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
		player = GameObject.FindGameObjectWithTag("Player").transform;
		throwScript = (ThrowDisc1)GameObject.FindGameObjectWithTag("DiscLauncher").GetComponent("ThrowDisc1");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Physics.Raycast(transform.position, transform.forward, out discHit))
		{
			if(discHit.distance < 0.1f)
			{
				if(discHit.transform.tag == "Solid")
					transform.LookAt(discReflectedHit.point);
				else if(discHit.transform.tag == "Player")
				{
					throwScript.canThrowDisc = true;
					Destroy(gameObject);
				}
				
			}
		}
		
		// Vector from the disc to the point ahead, mirrored about the surface normal and flattened
		// to the x-y plane.
		Vector3 reflectedDirection = discHit.point - transform.position;
		
		Vector3 reflectedVector = Vector3.Reflect(reflectedDirection, discHit.normal);
		
		reflectedVector.z = 0;
		
		if(Physics.Raycast(discHit.point, reflectedVector, out discReflectedHit))
		{
		}
		
		Debug.DrawRay(discHit.point, reflectedVector * discReflectedHit.distance, Color.green);
		
		Debug.DrawRay(transform.position, transform.forward * discHit.distance, Color.red);
	
		// While return input is held, the disc faces the player each frame before moving.
		if(Input.GetMouseButton(1) || Input.GetAxisRaw("LeftTrigger") == 1)
			transform.LookAt(player);
		
		// Always moves forward at speed, so turning is the only way direction changes.
		controller.Move(transform.forward * speed * Time.deltaTime);
	}
}
