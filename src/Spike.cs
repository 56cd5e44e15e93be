using UnityEngine;

public class Spike : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Player"){
			// A missing Reset receiver on the player is not an error.
			other.transform.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
	}
}
