/*
 * Lets a player throw a disc with either a right stick and trigger or a mouse click, spawning a
 * copy of disc and handing its DiscFixedUpdate the direction. Throwing opens two seconds after
 * Start and shuts after each throw until ResetCanThrow. The disc icon and aim marker show only
 * while throwing is open.
 */
using UnityEngine;
using System.Collections;

public class ThrowDisc1 : MonoBehaviour {

	public Transform disc;
	public bool canThrowDisc = false;
	public GameObject discIcon;
	public New2DCharacterControls playerScript;

	public Vector2 rightStickPosition;
	public bool joystickControls = false;
	public GameObject target;

	void Start () {
		StartCoroutine (delayControl());
		discIcon = GameObject.FindGameObjectWithTag("DiscIcon");
	}

	void Update () {
		// Only player numbers 1 and 2 read a stick; other numbers keep the last stick value.
		if(playerScript.playerNumber == 1)
		{
			rightStickPosition.y = Input.GetAxisRaw("P1RightStickVertical");
			rightStickPosition.x = Input.GetAxisRaw("P1RightStickHorizontal");
		}
		else if(playerScript.playerNumber == 2)
		{
			rightStickPosition.y = Input.GetAxisRaw("P2RightStickVertical");
			rightStickPosition.x = Input.GetAxisRaw("P2RightStickHorizontal");
		}
		
		// A centred stick normalizes to zero, which parks the marker at the player; otherwise the
		// marker sits 2 units along the aim.
		Vector3 throwingDirection = new Vector3(rightStickPosition.x, rightStickPosition.y, 0).normalized;
		target.transform.localPosition = throwingDirection*2;

		if(canThrowDisc == true)
		{
			playerScript.canPlayThrowAnimation = true;
			if(discIcon != null)
				discIcon.active = true;
			
			if(joystickControls == true)
			{	
				if(rightStickPosition != new Vector2(0,0))
				{
					foreach(Transform child in target.transform)
					{
						child.renderer.enabled=true;
					}
					
					// The stick must be off centre and the trigger must read exactly 1 for a
					// throw.
					if(Input.GetAxisRaw("RightTrigger") == 1){
						Transform newDisc = (Transform)Instantiate(disc, transform.position,Quaternion.identity);
						DiscFixedUpdate dfu = ((DiscFixedUpdate)newDisc.gameObject.GetComponent("DiscFixedUpdate"));
						dfu.direction = throwingDirection;
						canThrowDisc = false;
					}
				}
				else
				{
					foreach(Transform child in target.transform)
					{
						child.renderer.enabled=false;
					}
				}
			}
			else if(Input.GetMouseButtonDown(0)){
				// The aim point is flattened to z 0 before the direction is taken.
				Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				mousePosition.z = 0;
				throwingDirection = (mousePosition-transform.position).normalized;

				Transform newDisc = (Transform)Instantiate(disc, transform.position,Quaternion.identity);
				DiscFixedUpdate dfu = ((DiscFixedUpdate)newDisc.gameObject.GetComponent("DiscFixedUpdate"));
				dfu.direction = throwingDirection;
				canThrowDisc = false;
			}
		}
		else
		{
			if(discIcon != null)
				discIcon.active = false;

			foreach(Transform child in target.transform)
			{
				child.renderer.enabled=false;
			}
		}
	}

	void ResetCanThrow(){
		canThrowDisc = true;
	}

	IEnumerator delayControl(){
		yield return new WaitForSeconds(2);
		canThrowDisc = true;
	}

	/// <summary>
	/// A one-second throwing lock that reopens throwing regardless of its prior state.
	/// </summary>
	IEnumerator disabelDisc(){
		canThrowDisc = false;
		yield return new WaitForSeconds(1);
		canThrowDisc = true;
	}
}
