/*
 * Aims by casting from the mouse through the main camera. A left click spawns a disc and gives it
 * that direction, the player and this script; throwing then stays off until ResetCanThrow.
 */
using UnityEngine;

public class ThrowDisc : MonoBehaviour {

	public Vector3 throwingDirection;
	public Transform disc;
	public bool canThrowDisc = true;
	public Vector3 rayHitPosition;
	public PlayMakerFSM playMakerFSM;

	void Start () {
	
	}

	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);	
		RaycastHit hit = new RaycastHit();
		
		if(Physics.Raycast(ray,out hit)){
			// A miss keeps the last aim; a hit is flattened to the player's z.
			rayHitPosition = new Vector3(hit.point.x,hit.point.y,transform.position.z);
			throwingDirection = (rayHitPosition - transform.position).normalized;
		}
		
		if(canThrowDisc == true){
			if(Input.GetMouseButtonDown(0)){
				Transform newDisc = (Transform)Instantiate(disc, transform.position,Quaternion.identity);
				((Disc)(newDisc.GetComponent(typeof(Disc)))).direction = throwingDirection;
				((Disc)(newDisc.GetComponent(typeof(Disc)))).player = transform;
				((Disc)(newDisc.GetComponent(typeof(Disc)))).playerThrowingScript = this;
				
				canThrowDisc = false;
			}
		}
	}

	void ResetCanThrow(){
		canThrowDisc = true;
	}
}
