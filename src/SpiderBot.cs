/*
 * Crawls an enemy around solid geometry through four surface states, looping right along the
 * ground, up a right wall, left along a roof and down a left wall. FixedUpdate moves the rigidbody
 * and changes state from short raycasts, and Update turns the sprite to match. Both wait until
 * StartDelay sets canMove three seconds after Start. Touching the player explodes the bot once and
 * sends the player Reset.
 */
using UnityEngine;
using System.Collections;

public class SpiderBot : MonoBehaviour {

	/// <summary>
	/// Only "OnGround", "OnRightWall", "OnRoof" and "OnLeftWall" move the bot; any other value
	/// leaves it still.
	/// </summary>
	public string state;
	public float speed;
	public RaycastHit rightHit;
	public RaycastHit groundHit;
	public bool canMove=false;
	/// <summary>
	/// Each flag arms an edge check. It is set when its surface's probe meets a Solid and cleared
	/// on entering its state, so a corner just turned is not taken as a lost surface.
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

			// The sprite turns 90 degrees about z per surface: ground 0, right wall 90, roof 180,
			// left wall 270.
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
			// Any state other than the four surfaces stops both movement in FixedUpdate and
			// rotation in Update, so the bot freezes after exploding, and explodes only once.
			state = "Attacking";
			canMove = false;
			Instantiate(explosion,transform.position,Quaternion.identity);
			Destroy(spriteTransform.gameObject);
			other.gameObject.SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		}
	}

	void FixedUpdate(){

		// Every layer except 13, for all rays below.
		int layerMask = 1<<13;
		layerMask = ~layerMask;

		if(canMove){
			
			PlayAnim("walkleft");
			
			if(state == "OnGround")
			{
				rigidbody.MovePosition(rigidbody.position + Vector3.right* speed * Time.fixedDeltaTime);
				// A Solid within 0.2 ahead is an inside corner, so the bot climbs it.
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

				// The probe starts 0.2 behind and reaches 0.5 down. It switches state only once
				// armed, and only when it hits nothing at all; the bot has then passed an outer
				// edge and heads down its far side.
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
				// Inside FixedUpdate, Time.deltaTime reads as the fixed step, so this matches the
				// ground speed.
				rigidbody.MovePosition(rigidbody.position + Vector3.up* speed * Time.deltaTime);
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
				
				// Losing the wall at the probe 0.3 below the bot means it has topped the wall and
				// now walks its upper face.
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
				
				// Losing the wall at the probe above means the bot wraps under the wall's end onto
				// a roof.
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
				
				// Losing the roof behind sends the bot up the far side as a right wall.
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
	/// Stops and replays only when another clip is current, so calling this every step keeps the
	/// walk cycle running instead of restarting it.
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
	/// Halts movement and mutes audio for one second with "lefthit" shown, then turns both back on
	/// whatever they were before.
	/// </summary>
	IEnumerator Disable(){
		canMove = false;
		PlayAnim("lefthit");
		audio.mute = true;
		yield return new WaitForSeconds(1);
		canMove = true;
		audio.mute = false;
	}
}
