/*
 * Lets a Player ride the platform while inside its trigger and detaches it on exit.
 */
using UnityEngine;

[System.Serializable]
public class MovingPlatform : MonoBehaviour
{
	public void Start ()
	{

	}
	
	public void Update ()
	{
	
	}
	
	public void OnTriggerEnter (Collider other)
	{		
		if (other.gameObject.tag == "Player")
		{
			// This object must have a parent, because the Player is attached to this object's
			// grandparent.
			other.gameObject.transform.parent = gameObject.transform.parent.parent;
		}
	}
	
	public void OnTriggerExit (Collider other)
	{		
		if (other.gameObject.tag == "Player")
		{
			other.gameObject.transform.parent = null;
		}
	}
}
