/*
 * Sends Reset to any Player-tagged object that collides with it and ignores all other collisions.
 */
using UnityEngine;

[System.Serializable]
public class MovingSpike : MonoBehaviour
{
	public void Start ()
	{

	}
	
	public void Update ()
	{
	
	}
	
	public void OnCollisionEnter (Collision collider)
	{
		if (collider.transform.tag == "Player")
		{
			collider.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
	}
}
