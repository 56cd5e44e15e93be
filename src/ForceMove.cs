/*
 * Moves a rigidbody at the constant velocity speed each physics step and logs when a Player-tagged
 * collider enters its trigger.
 */
using UnityEngine;

[System.Serializable]
public class ForceMove : MonoBehaviour
{
	public Vector3 speed = new Vector3(0,0,0);
	
	void FixedUpdate ()
	{
		rigidbody.MovePosition(rigidbody.position + speed * Time.deltaTime);
	}
	void OnTriggerEnter (Collider other) 
	{
		if(other.gameObject.tag == "Player")
		{
			Debug.Log("Hit Player");
		}
	}
}
