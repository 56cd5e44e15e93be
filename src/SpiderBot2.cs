/*
 * Moves an enemy around the outline of solid shapes with a string state machine: rightwards along
 * the ground, up right walls, leftwards under roofs and down left walls. Each FixedUpdate moves
 * the rigidbody for the current surface and picks the next state from raycasts. Update sets the
 * sprite's z rotation to match. Nothing moves until three seconds after Start, and a player touch
 * explodes it once and sends that player Reset.
 */
using UnityEngine;
using System.Collections;

public class SpiderBot2 : MonoBehaviour {

	/// <summary>
	/// Set this to one of the four surface strings to start crawling; other values give no movement
	/// or rotation.
	/// </summary>
	public string state;
	public float speed;
	public RaycastHit rightHit;
	public RaycastHit groundHit;
	public bool canMove=false;
	/// <summary>
	/// These guard the edge checks. Each becomes true only after its probe meets a Solid, and false
	/// again on entering the state that reads it.
	/// </summary>
	public bool canCheckGround;
	public bool canCheckLeftWall;
	public bool canCheckRoof;
	public bool canCheckRightWall;
	public Transform spriteTransform;
	public tk2dAnimatedSprite characterSprite;
	public tk2dSpriteAnimation spriteAnimation;
	public GameObject explosion;

	void Start(){
		
		StartCoroutine(StartDelay());
	}
	
	void Update () {
		if(canMove == true){
			
			// Rotation per state: 0, 90, 180 and 270 degrees for ground, right wall, roof and left
			// wall.
			if(state == "OnGround")
			{
				spriteTransform.localRotation =  Quaternion.Euler(0,0,0);
			}
			else if(state == "OnRightWall")
			{
				spriteTransform.localRotation =  Quaternion.Euler(0,0,90);
			}
			else if(state == "OnRoof")
			{
				spriteTransform.localRotation =  Quaternion.Euler(0,0,180);
			}
			else if(state == "OnLeftWall")
			{
				spriteTransform.localRotation =  Quaternion.Euler(0,0,270);
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Player" && state != "Attacking"){
			// Leaving the four surface states halts movement and rotation; it explodes only once.
			state = "Attacking";
			canMove = false;
			Instantiate(explosion,transform.position,Quaternion.identity);
			// Only the sprite child goes; the collider here still triggers, but does nothing more.
			Destroy(spriteTransform.gameObject);
			other.gameObject.SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void FixedUpdate(){
		
		// Inverting bit 13 lets the rays hit any layer but 13.
		int layerMask = 1<<13;
		layerMask = ~layerMask;
		
		if(canMove){
			
			PlayAnim("walkleft");
			if(state == "OnGround")
			{
				// Displacement per step is speed times the step; speed 3 at 0.02 s gives 0.06
				// units.
				rigidbody.MovePosition(rigidbody.position + Vector3.right* speed * Time.fixedDeltaTime);
				if(Physics.Raycast(transform.position,new Vector3(1,0,0),out rightHit,0.2f,layerMask)){
					if(rightHit.transform.tag == "Solid"){
						state = "OnRightWall";
					}
				}
				
				if(Physics.Raycast(new Vector3(transform.position.x-0.2f,transform.position.y,transform.position.z),new Vector3(0,-1,0),out groundHit,0.5f,layerMask)){
					if(groundHit.transform.tag == "Solid")
					{
						canCheckGround = true;
					}
				}
				
				// Fires when the armed downward probe, 0.2 behind the bot, meets nothing within
				// 0.5. The ground has ended, so the bot wraps down the outer edge.
				if(canCheckGround==true){
					if(!(Physics.Raycast(new Vector3(transform.position.x-0.2f,transform.position.y,transform.position.z),new Vector3(0,-1,0),out groundHit,0.5f,layerMask))){
						canCheckLeftWall = false;
						state = "OnLeftWall";
					}
				}	
				Debug.DrawRay(new Vector3(transform.position.x-0.2f,transform.position.y,transform.position.z),new Vector3(0,-1,0),Color.red);
			}
			else if(state == "OnRightWall")
			{
				// Time.deltaTime equals the fixed step inside FixedUpdate, so wall and ground
				// speeds agree.
				rigidbody.MovePosition(rigidbody.position + Vector3.up* speed * Time.deltaTime);
				// Roof contact needs a Solid within only 0.1 above.
				if(Physics.Raycast(transform.position,new Vector3(0,1,0),out rightHit,0.1f,layerMask)){
					if(rightHit.transform.tag == "Solid"){
						state = "OnRoof";
					}
				}
				
				if(Physics.Raycast(new Vector3(transform.position.x,transform.position.y-0.3f,transform.position.z),new Vector3(1,0,0),out groundHit,0.5f,layerMask)){
					if(groundHit.transform.tag == "Solid")
					{
						canCheckRightWall = true;
					}
				}
				
				// When the right-hand probe 0.3 below the bot finds nothing, the bot has cleared
				// the wall top and walks on as ground.
				if(canCheckRightWall==true){
					if(!(Physics.Raycast(new Vector3(transform.position.x,transform.position.y-0.3f,transform.position.z),new Vector3(1,0,0),out groundHit,0.5f,layerMask))){
						canCheckGround = false;
						state = "OnGround";
					}
				}
				
				Debug.DrawRay(new Vector3(transform.position.x,transform.position.y-0.3f,transform.position.z),new Vector3(1,0,0),Color.red);
			}
			else if(state == "OnLeftWall")
			{
				rigidbody.MovePosition(rigidbody.position +  - Vector3.up* speed * Time.deltaTime);
				// A Solid within 0.3 below brings the descent back to the ground state.
				if(Physics.Raycast(transform.position,new Vector3(0,-1,0),out rightHit,0.3f,layerMask)){
					if(rightHit.transform.tag == "Solid"){
						state = "OnGround";
					}
				}
				
				if(Physics.Raycast(new Vector3(transform.position.x,transform.position.y+0.1f,transform.position.z),new Vector3(-1,0,0),out groundHit,0.5f,layerMask)){
					if(groundHit.transform.tag == "Solid")
					{
						canCheckLeftWall = true;
					}
				}
				
				// An empty left-hand probe 0.1 above the bot means the wall ended below it, so the
				// bot curls under onto the roof.
				if(canCheckLeftWall==true){
					if(!(Physics.Raycast(new Vector3(transform.position.x,transform.position.y+0.1f,transform.position.z),new Vector3(-1,0,0),out groundHit,0.5f,layerMask))){
						canCheckRoof = false;
						state = "OnRoof";
					}
				}
				
				Debug.DrawRay(new Vector3(transform.position.x,transform.position.y+0.1f,transform.position.z),new Vector3(-1,0,0),Color.red);
			}
			else if(state == "OnRoof")
			{
				rigidbody.MovePosition(rigidbody.position + -Vector3.right* speed * Time.deltaTime);
				if(Physics.Raycast(transform.position,new Vector3(-1,0,0),out rightHit,0.2f,layerMask)){
					if(rightHit.transform.tag == "Solid"){
						state = "OnLeftWall";
					}
				}
				
				if(Physics.Raycast(new Vector3(transform.position.x+0.2f,transform.position.y,transform.position.z),new Vector3(0,1,0),out groundHit,0.5f,layerMask)){
					if(groundHit.transform.tag == "Solid")
					{
						canCheckRoof = true;
					}
				}
				
				// An empty upward probe 0.2 behind means the roof ended, so the bot climbs the far
				// side as a right wall.
				if(canCheckRoof==true){
					if(!(Physics.Raycast(new Vector3(transform.position.x+0.2f,transform.position.y,transform.position.z),new Vector3(0,1,0),out groundHit,0.5f,layerMask))){
						canCheckRightWall = false;
						state = "OnRightWall";
					}
				}	
				Debug.DrawRay(new Vector3(transform.position.x+0.2f,transform.position.y,transform.position.z),new Vector3(0,1,0),Color.red);
			}
		}
	}
	
	IEnumerator StartDelay(){
		yield return new WaitForSeconds(3);
		canMove = true;
	}
	
	/// <summary>
	/// Compares clip ids first, so the walk clip requested each step only starts when a different
	/// clip was playing.
	/// </summary>
	void PlayAnim(string animationClip)
	{
		int clipid = spriteAnimation.GetClipIdByName(animationClip);
		if(characterSprite.clipId != clipid)
		{
			characterSprite.Stop();
			
			if(!characterSprite.Playing)
				characterSprite.Play(animationClip);
		}
	}
	
	/// <summary>
	/// Freezes the bot and silences its audio for one second, then re-enables both regardless of
	/// their earlier values.
	/// </summary>
	IEnumerator Disable(){
		canMove = false;
		audio.mute = true;
		yield return new WaitForSeconds(1);
		canMove = true;
		audio.mute = false;
	}
}
