using UnityEngine;

[System.Serializable]
public class EnemyBackHitBox : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if(other.tag == "Disc")
		{	
			 // Disable goes to the grandparent, so this trigger must sit two levels below the
			 // enemy root.
			 transform.parent.parent.gameObject.SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
		}
	}
}
