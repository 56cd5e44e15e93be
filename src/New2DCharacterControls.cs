using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the hero with a CharacterController: reads joypad or mouse/keyboard input, runs a timed
/// two-stage jump, eases horizontal speed and picks a tk2d clip from facing direction, grounded
/// state and disc state.
/// </summary>
[System.Serializable]
public class New2DCharacterControls : MonoBehaviour
{
		public GameObject crosshire;
		
		//Locomotion Variables
        public string currentFacingDirection = "Right";
        public float currentHorizontalSpeed;
        public float runSpeed;
        public float accelertaion;
        public float decleration;
        public float gravity;
        public float terminalVelocity;
        public float jumpSpeed;
        //Player Death
        public float deathtime = 0.03f;
        public bool playerdead = false;
        //Character Animation Variables
        public tk2dAnimatedSprite characterSprite;
        public tk2dSpriteAnimation spriteAnimation;
		public bool canJump = true;
        private CharacterController controller;
        private Vector3 moveDirection = Vector3.zero;
		public Transform spawnPoint;
		public ThrowDisc1 throwingScript;
		public bool canControl;
		public PlayMakerFSM mainCameraFSM;
		public GameObject timer;
		public bool canPlayThrowAnimation = true;
		public bool isGrounded;
		
		public string controlType;
		public int playerNumber = 1;
        float targetSpeed;
        bool applyJump;
        bool applySecondaryJump;
        float jumpTime;
        float secondaryJumpTime;
		public float horizontalAxis;
		
		public bool leftButton;
		public bool rightButton;
		public string jumpButton;
		
        public virtual void Start()
        {
			GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			
			mainCameraFSM = (PlayMakerFSM)mainCamera.GetComponent("PlayMakerFSM");
			
			timer = GameObject.FindGameObjectWithTag("Timer");
			
			throwingScript = (ThrowDisc1)GameObject.Find("Disc Launcher").GetComponent("ThrowDisc1");
			//Find and set the spawn point
			spawnPoint = GameObject.Find("PlayerSpawnPoint").transform;
			this.transform.position = spawnPoint.position;
			//Get the character controller
			controller = (CharacterController)GetComponent("CharacterController");
            // PlayAnim looks clip ids up in this library, so characterSprite must be assigned
            // before Start runs.
            spriteAnimation = characterSprite.anim;
			
			// Input is ignored for two seconds after spawning; the timer is started only once
			// control is handed over.
			StartCoroutine(ControlDelay());
			
			// Replaces the prefab reference with the spawned instance, so from here on crosshire
			// is the scene object that ReplaceMouseCursorWithCustom moves every frame.
			crosshire = (GameObject)Instantiate(crosshire, Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
			
        }

        public virtual void Update()
        {
			// Any controlType other than "Joypad" or "Mouse", or a joypad playerNumber other than
			// 1 or 2, leaves horizontalAxis and jumpButton unchanged, so an empty jumpButton would
			// be passed to the Input button calls.
			if(controlType == "Joypad")
			{
				if(playerNumber == 1)
				{
					horizontalAxis = Input.GetAxisRaw("P1Horizontal");
					jumpButton = "P1Jump";
				}
				else if(playerNumber == 2)
				{
					horizontalAxis = Input.GetAxisRaw("P2Horizontal");
					jumpButton = "P2Jump";
				}
			}
			else if(controlType == "Mouse")
			{
				horizontalAxis = Input.GetAxisRaw("Horizontal");
				jumpButton = "Jump";
			}
			
			ReplaceMouseCursorWithCustom();
			
			//Reset playerdead tag
			playerdead = false;
			
			// Grounded is set at once but cleared only after a short delay, so a single frame
			// where the controller reports not grounded does not cut off jumping or switch to the
			// air animations.
			if(controller.isGrounded)
				isGrounded = true;
			else
				StartCoroutine(GroundedDelay());
				
			//Check if the player can control movement
			if(canControl)
			{
				//Grab accelertaion and multiple it by framerate
	            float acceletrationSpeed = accelertaion * Time.deltaTime;
	            //Grab decleration for exact same reason above
	            float deceletrationSpeed = decleration * Time.deltaTime;
				
				// Releasing the mouse or pulling the trigger fully ends the throw animation window
				// so the run or idle clip can take over.
				if(Input.GetMouseButtonUp(0) || Input.GetAxisRaw("RightTrigger") == 1)
					canPlayThrowAnimation = false;
				
	            //Perform an initial jump
	            if (isGrounded && Input.GetButtonDown(jumpButton))
	            {
	                // The first stage always lasts just over 0.15 s at full jumpSpeed, however
	                // briefly the button is pressed.
	                applyJump = true;
	                jumpTime = 0;
	            }
	
				
				// Releasing early cancels the second stage even while it is running.
				if(Input.GetButtonUp(jumpButton))
                	applySecondaryJump = false;
	
	            //If applyJump is true then apply the essetial velocity that creates the arc the player takes when jumping
	            if (applyJump)
	            {
	
	                moveDirection.y = jumpSpeed;
					
	                jumpTime += Time.deltaTime;
					
	                // Only if the button is still held when the first stage ends does the second
	                // stage start, adding up to 0.2 s more at jumpSpeed; a tap gives the short
	                // jump.
	                if(jumpTime > 0.15f)
	                {
	                    if(Input.GetButton(jumpButton))
	                    {
	                        secondaryJumpTime = 0;
	                        applySecondaryJump = true;
	                    }
						
	                    applyJump = false;
	                }
					
	            }
	
	            //Check if the player wants to jump higher and then preforms just that
	            if (applySecondaryJump)
	            {
	                moveDirection.y = jumpSpeed;
	                secondaryJumpTime += Time.deltaTime;
					
	                if(secondaryJumpTime > 0.2f)
	                    applySecondaryJump = false;
	            }
	
	            //Check if the player is currently facing right
	            if (currentFacingDirection == "Right")
	            {
	                //Check if the player wants to go left, if so then change the current facing direction to left
	                if (leftButton || horizontalAxis == -1)
	                    currentFacingDirection = "Left";
					
					//Check if the player is on the ground
	                if (isGrounded)
	                {
						//Check if the player is not idle
	                    if (currentHorizontalSpeed != 0)
	                    {
							//Check if th player can throw the disc
	                        if (throwingScript.canThrowDisc == true)
	                            PlayAnim("rightdisc");
	                        else
	                        {
	                            if (canPlayThrowAnimation == true)
	                            {
	                                if (Input.GetMouseButton(0) || Input.GetButton("RightBumper"))
	                                {
	                                    PlayAnim("throwright");
	                                    if (characterSprite.Playing == false)
	                                        canPlayThrowAnimation = false;
	                                }
	                            }
								//If not then play the right anim
	                            else
	                                PlayAnim("right");
	                        }
	                    }
						//Check if the player is idle
	                    else
	                    {
							//Check if the player can throw the disc
	                        if (throwingScript.canThrowDisc == true)
	                            PlayAnim("idlerightdisc");
	                        else
	                        {
	                            if (canPlayThrowAnimation == true)
	                            {
	                                if (Input.GetMouseButton(0) || Input.GetButton("RightBumper"))
	                                {
	                                    PlayAnim("throwright");
	                                    if (characterSprite.Playing == false)
	                                        canPlayThrowAnimation = false;
	                                }
	                            }
								//If not then play the idel right anim
	                            else
	                                PlayAnim("idleright");
	                        }
	                    }
	                    
						//Check if the right button or right joytick is presses and if so then accelerate to max speed
	                    if (rightButton || horizontalAxis == 1)
	                    {
	                        targetSpeed = 1;
	                        targetSpeed *= runSpeed;
	                        // Lerp clamps its factor to 0..1, so with accelertaion 10 at 60 fps
	                        // the speed closes about a sixth of the gap to runSpeed per frame, and
	                        // any product at or above 1 jumps straight to runSpeed.
	                        currentHorizontalSpeed = Mathf.Lerp(currentHorizontalSpeed, targetSpeed, acceletrationSpeed);
	                    }
						else
	                    {
	                        targetSpeed = 0;

	                        // Lerp toward zero never reaches it, so once speed rounds to zero
	                        // (below 0.5 in size) it is snapped to exactly 0, which makes the idle
	                        // clips play.
	                        if (Mathf.Round(currentHorizontalSpeed) != 0)
	                            currentHorizontalSpeed = Mathf.Lerp(currentHorizontalSpeed, targetSpeed, deceletrationSpeed);
	                        else
	                            currentHorizontalSpeed = 0;
	                    }
	                }
					//If the player is in the air then play the appropriate animation depending on the direcion the player is facing and set accelertaion
					else
	                {
	                    if (throwingScript.canThrowDisc == true)
	                        PlayAnim("jumprightdisc");
	                    else
	                    {
	                        if (canPlayThrowAnimation == true)
	                        {
	                            if (Input.GetMouseButton(0) || Input.GetButton("RightBumper"))
	                            {
	                                PlayAnim("throwright");
	                                if (characterSprite.Playing == false)
	                                    canPlayThrowAnimation = false;
	                            }
	                        }
	                        else
	                            PlayAnim("jumpright");
	                    }
	                    // In the air there is no deceleration branch, so momentum is kept until
	                    // the player lands or presses a direction.
	                    if (rightButton || horizontalAxis == 1)
	                    {
	                        targetSpeed = 1;
	                        targetSpeed *= runSpeed;
	                        currentHorizontalSpeed = Mathf.Lerp(currentHorizontalSpeed, targetSpeed, acceletrationSpeed);
	                    }

	                }
	            }

	            //Check if the player is currently facing left
	            if (currentFacingDirection == "Left")
	            {
	                //Check if the player wants to go right, if so then change the current facing direction to right
	                if (rightButton || horizontalAxis == 1)
	                    currentFacingDirection = "Right";

					//Check if the player is on the ground
	                if (isGrounded)
	                {
						//Check if the player is not idle
	                    if (currentHorizontalSpeed != 0)
	                    {
							//Check if th player can throw the disc
	                        if (throwingScript.canThrowDisc == true)
	                            PlayAnim("leftdisc");
	                        else
	                        {
	                            if (canPlayThrowAnimation == true)
	                            {
	                                if (Input.GetMouseButton(0) || Input.GetButton("RightBumper"))
	                                {
	                                    PlayAnim("throwleft");
	                                    if (characterSprite.Playing == false)
	                                        canPlayThrowAnimation = false;
	                                }
	                            }
								//If not then play the left anim
	                            else
	                                PlayAnim("left");
	                        }
	                    }
						//Check if the player is idle
	                    else
	                    {
							//Check if th player can throw the disc
	                        if (throwingScript.canThrowDisc == true)
	                            PlayAnim("idleleftdisc");
	                        else
	                        {
	                            if (canPlayThrowAnimation == true)
	                            {
	                                if (Input.GetMouseButton(0) || Input.GetButton("RightBumper"))
	                                {
	                                    PlayAnim("throwleft");
	                                    if (characterSprite.Playing == false)
	                                        canPlayThrowAnimation = false;
	                                }
	                            }
								//If not then play the idle left anim
	                            else
	                                PlayAnim("idleleft");
	                        }
	                    }
	                    
						//Check if the left button or left joytick is presses and if so then accelerate to max speed
	                    if (leftButton || horizontalAxis == -1)
	                    {
	                        targetSpeed = -1;
	                        targetSpeed *= runSpeed;
	                        currentHorizontalSpeed = Mathf.Lerp(currentHorizontalSpeed, targetSpeed, acceletrationSpeed);
	                    }
						else
	                    {

	                        targetSpeed = 0;

	                        if (Mathf.Round(currentHorizontalSpeed) != 0)
	                            currentHorizontalSpeed = Mathf.Lerp(currentHorizontalSpeed, targetSpeed, deceletrationSpeed);
	                        else
	                            currentHorizontalSpeed = 0;
	                    }
	                }
					//If the player is in the air then play the appropriate animation depending on the direcion the player is facing and set accelertaion
	                else
	                {
	                    if (throwingScript.canThrowDisc == true)
	                        PlayAnim("jumpleftdisc");
	                    else
	                    {
	                        if (canPlayThrowAnimation == true)
	                        {
	                            if (Input.GetMouseButton(0) || Input.GetButton("RightBumper"))
	                            {
	                                PlayAnim("throwleft");
	                                if (characterSprite.Playing == false)
	                                    canPlayThrowAnimation = false;
	                            }
	                        }
	                        else
	                            PlayAnim("jumpleft");
	                    }
	                    //Set the players termianl speed in case the player has momentum from running 
	                    if (leftButton || horizontalAxis == -1)
	                    {
	                        targetSpeed = -1;
	                        targetSpeed *= runSpeed;
	                        currentHorizontalSpeed = Mathf.Lerp(currentHorizontalSpeed, targetSpeed, acceletrationSpeed);
	                    }
						
	                }
	            }
	
				
				
	            //Used for ceilings so the player slams back down to the ground instead of dillyng in the air
	            if ((controller.collisionFlags & CollisionFlags.Above) != 0)
				{
	                applyJump = false;
					applySecondaryJump = false;
				}
					
	
	            //Gravity
	            if (!(moveDirection.y <= -terminalVelocity))
	                moveDirection.y -= gravity * Time.deltaTime / 2;
	            else
	                moveDirection.y = -terminalVelocity;
	
	            //Perform move function
	            moveDirection.x = currentHorizontalSpeed;
	
	            //Transform the direction from local into world space
	            moveDirection = transform.TransformDirection(moveDirection);
	
	            controller.Move(moveDirection * Time.deltaTime);
	
	            // This second half carries into the next frame's moveDirection.y.
	            moveDirection.y -= gravity * Time.deltaTime / 2;
			}
        }

        /// <summary>
        /// Restarts only when the clip changes, so calling this every frame with the same name does
        /// not reset the animation.
        /// </summary>
        public virtual void PlayAnim(string animationClip)
        {
            int clipId = spriteAnimation.GetClipIdByName(animationClip);
            if (characterSprite.clipId != clipId)
            {
                characterSprite.Stop();
                if (characterSprite.Playing == false)
                    characterSprite.Play(animationClip);
            }
        }
		
		public IEnumerator ControlDelay()
		{
			yield return new WaitForSeconds(2);
			canControl = true;
			
			if(timer != null)
				timer.SendMessage("Timer", SendMessageOptions.DontRequireReceiver);
		}

        /// <summary>
        /// Runs as a coroutine; loading the same level after deathtime rebuilds the whole scene
        /// instead of resetting fields one by one.
        /// </summary>
        public IEnumerator Reset()
        {
			Lumos.Event("Player Died");
			//If the disc is parented then un parent it
			if(transform.parent != null)
				transform.parent = null;
			
			//prevent the player from controlling anymore
			canControl = false;
			//Play fade out anminiaton
			mainCameraFSM.SendEvent("FadeOut");
			
			if(throwingScript.canThrowDisc == true)
				PlayAnim("deaddisc");
			else
				PlayAnim("dead");
			
			// Cleared only after the clip is picked, so a player holding the disc plays "deaddisc".
			throwingScript.canThrowDisc = false;
			
            playerdead = true;

            yield return new WaitForSeconds(deathtime);
			
			Application.LoadLevel(Application.loadedLevel);
            
        }
		
		public virtual void ReplaceMouseCursorWithCustom()
		{
			Screen.showCursor = false;
			Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// z is fixed at -15 so the crosshair has a constant depth whatever the camera's depth.
			crosshire.transform.position = new Vector3(mouseWorldPosition.x, mouseWorldPosition.y, -15);
			
			if(throwingScript.canThrowDisc == true)
				crosshire.BroadcastMessage("Render", SendMessageOptions.DontRequireReceiver);
			else
				crosshire.BroadcastMessage("DontRender", SendMessageOptions.DontRequireReceiver);
		}
		
		/// <summary>
		/// Stops input and freezes the current sprite frame; nothing here gives control back.
		/// </summary>
		public virtual void StopMoving()
		{
			canControl = false;
			characterSprite.Pause();
		}
		
		public IEnumerator GroundedDelay()
		{
			yield return new WaitForSeconds(0.01f);
			isGrounded = false;
		}
    }
