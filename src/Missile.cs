/*
 * Moves the missile along a fixed direction each physics step. On any trigger contact it spawns an
 * explosion, sends Reset to a Player it hits, and then destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class Missile : MonoBehaviour
{
	public float speed;
	public Vector3 direction;
	public GameObject explosion;
	
	public void Start ()
	{

	}
	
	public void Update ()
	{
	
	}
	
	public void FixedUpdate ()
	{
		rigidbody.MovePosition (rigidbody.position + direction * speed * Time.deltaTime);
	}
	
	public void OnTriggerEnter (Collider other)
	{
		Instantiate(explosion, transform.position, Quaternion.identity);
		
		if (other.tag == "Player")
		{
			other.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this.gameObject);
	}
}
