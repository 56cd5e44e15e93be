using UnityEngine;
 
/// <summary>
/// A CharacterController is added automatically if missing, so the cast in Start finds one.
/// </summary>
[RequireComponent (typeof(CharacterController))]
[System.Serializable]
public class PlayerController : MonoBehaviour
{
	public float maxSpeed;
	public float groundAccelertaion;
	public float decalertaion;
	
	public float jumpGravity;
	public float fallGravity;
	public float terminalVelocity;
	public float initalJumpForce;
	public float reducedJumpForce;
	
	public float maxJumpTime;
	public float maxSecondaryJumpTime;
	private Vector3 moveDirection = Vector3.zero;
	
	CharacterController characterController;
	float currentSpeed;
	
	bool applyJump;
	bool applySecondaryJump;
	
	float jumpTime;
	float secondaryJumpTime;
	
	public bool touchingLeftWall;
	public bool touchingRightWall;
	
	public float currentVerticalSpeed;
	public string currentGravity;
	
	public Transform spawnPoint;
	
	public bool canControl = true;

    public virtual void Start()
    {
		//Level Manager
		GameObject levelManager = GameObject.FindGameObjectWithTag("LevelManager");
		
		//Create the level manager if there isnt one already
		if(levelManager == null)
		{
			levelManager = new GameObject("Level Manager");
			levelManager.AddComponent("LevelManager");
			levelManager.tag = "LevelManager";
		}
		//Find and set the spawn point
		spawnPoint = GameObject.Find("PlayerSpawnPoint").transform;
		this.transform.position = spawnPoint.position;
		
        characterController = (CharacterController)gameObject.GetComponent(typeof(CharacterController));

    }

    public virtual void Update()
    {
		if(canControl)
		{
			//Check if the player is pressing the left button and not touching a wall
			if(Input.GetAxisRaw("Horizontal") == -1)
			{
				if(touchingLeftWall == true)
					currentSpeed = 0;
				else
				{
					//Increase speed to max buy using acceleration
					if(!(Mathf.Abs(currentSpeed) >= maxSpeed))
						currentSpeed -= groundAccelertaion * Time.deltaTime;
				}
			}
			//Check if the player is pressing the right button and not touching a wall
			else if(Input.GetAxisRaw("Horizontal") == 1)
			{
				if(touchingRightWall == true)
					currentSpeed = 0;
				else
				{
					//Increase speed to max buy using acceleration
					if(!(Mathf.Abs(currentSpeed) >= maxSpeed))
						currentSpeed += groundAccelertaion * Time.deltaTime;
				}
			}
			//Decrease speed to 0 using decer
			else
			{
				// Deceleration steps toward zero and can overshoot it; the rounding below snaps
				// anything under 0.5 in size to 0 so it cannot oscillate.
				if(!(currentSpeed >= 0))
					currentSpeed += decalertaion * Time.deltaTime;
				
				else if(!(currentSpeed <= 0))
					currentSpeed -= decalertaion * Time.deltaTime;
				
				if(Mathf.Round(currentSpeed) == 0)
					currentSpeed = 0;
			}
			
			
			
			//Check if the player is in the air
			if(!characterController.isGrounded)
			{
				//If the player has released the jump button while in the air then disable jumpspeed
				if(Input.GetButtonUp("Jump"))
				{
					applySecondaryJump = false;
					
					// Only when released while still rising faster than initalJumpForce is
					// vertical speed cut to reducedJumpForce.
					if(characterController.velocity.y > initalJumpForce)
						currentVerticalSpeed = reducedJumpForce;
				}
				
				//Check if the player is falling and switch the gravity to fall gravity
				if(!(characterController.velocity.y > 0))
					currentGravity = "Fall Gravity";
			}
			else
			{
				//If the player is on the ground then switch to jump gravity
				currentGravity = "Jump Gravity";
				
				//Check is the player is jumping and in a sedsonary state otherwise prevent movement along the Y axis
				if(Input.GetButtonDown("Jump"))
				{
					applyJump = true;
					jumpTime = 0;
				}
				else
					currentVerticalSpeed = 0;
			}
			
			//This is how i preform a super jump, whilst on the ground and presses jump, jump remains true untill the jump max jump time is hit which then jup is set to false, againg preforming a normal jump
			if(applyJump)
			{

				currentVerticalSpeed = initalJumpForce;
				
				jumpTime += 1 * Time.deltaTime;
				
				if(jumpTime > maxJumpTime)
				{
					//If the player is just presssing the jump button then preform a normal jump (applied by setting jump to false) and enabel the secondary jump
					//If the player is holding then a super jump is still preformed
					if(Input.GetButton("Jump"))
					{
						secondaryJumpTime = 0;
						applySecondaryJump = true;
					}
					
					applyJump = false;
				}
				
				
			}
			
			//secondary jump (super jump), super jump length based on teh seconday jump time variable
			if(applySecondaryJump)
			{
				currentVerticalSpeed = initalJumpForce;
				secondaryJumpTime += 1 * Time.deltaTime;
				
				if(secondaryJumpTime > maxSecondaryJumpTime)
					applySecondaryJump = false;
			}
			
			
			//Apply gravity while the vertical speed is below terminal velocity
			if(!(Mathf.Abs(currentVerticalSpeed) >= terminalVelocity))
			{
				if(currentGravity == "Fall Gravity")
					currentVerticalSpeed -= fallGravity * Time.deltaTime;
				else if(currentGravity == "Jump Gravity")
					currentVerticalSpeed -= jumpGravity * Time.deltaTime;
			}
			
			
			
			//Used to prevent the player from going from sinking into Solid object
			RaycastHit hit;
			
			// Three upward rays, at the centre and 0.14 either side, end the jump when a "Solid"
			// object is within 0.15 above.
			if(Physics.Raycast(transform.position, transform.up, out hit))
			{
				if(hit.distance < 0.15f)
				{
					//Prevent super jumping and disable vertical movement if the player bumps their head
					if(hit.transform.tag == "Solid")
					{
						applyJump = false;
						applySecondaryJump = false;
					}
				}
			
				Debug.DrawRay(transform.position, transform.up * hit.distance, Color.red);
			}
			
			//This time perfroming the checks occuring at the left side of the player
			RaycastHit leftHit;
			
			if(Physics.Raycast(new Vector3(transform.position.x - 0.14f, transform.position.y, transform.position.z), transform.up, out leftHit))
			{
				if(leftHit.distance < 0.15f)
				{
					//Prevent super jumping and disable vertical movement if the player bumps their head
					if(leftHit.transform.tag == "Solid")
					{
						applyJump = false;
						applySecondaryJump = false;
					}
				}
			
				Debug.DrawRay(new Vector3(transform.position.x - 0.14f, transform.position.y, transform.position.z), transform.up * leftHit.distance, Color.red);
			}
			
			//and this time on the right side of the player
			RaycastHit rightHit;
			
			if(Physics.Raycast(new Vector3(transform.position.x + 0.14f, transform.position.y, transform.position.z), transform.up, out rightHit))
			{
				if(rightHit.distance < 0.15f)
				{
					//Prevent super jumping and disable vertical movement if the player bumps their head
					if(rightHit.transform.tag == "Solid")
					{
						applyJump = false;
						applySecondaryJump = false;
					}
				}
			
				Debug.DrawRay(new Vector3(transform.position.x + 0.14f, transform.position.y, transform.position.z), transform.up * rightHit.distance, Color.red);
			}

			//Check to see if the player is touching a left wall
			RaycastHit leftWallHit;
			
			if(Physics.Raycast(transform.position, -transform.right, out leftWallHit))
			{
				// A wall flag is set only by a "Solid" hit within 0.3, and cleared by a hit farther
				// away or by no hit at all; a nearby non-Solid hit leaves the flag as it was.
				if(leftWallHit.distance < 0.3f)
				{
					//Order is very important!
					//Need to check teh transform first otherwise the raycast would be null when the player jumps causing it to register a left wall
					if(leftWallHit.transform.tag == "Solid")
						touchingLeftWall = true;
				}
				else
					touchingLeftWall = false;
				
			}
			else
				touchingLeftWall = false;
			
			//Check to see if the player is touching a right wall
			RaycastHit rightWallHit;
			
			if(Physics.Raycast(transform.position, transform.right, out rightWallHit))
			{
				if(rightWallHit.distance < 0.3f)
				{
					//IMPORTANT, same as the left wall check
					if(rightWallHit.transform.tag == "Solid")
						touchingRightWall = true;
				}
				else
					touchingRightWall = false;
				
			}
			else
				touchingRightWall = false;
			
			moveDirection = new Vector3(currentSpeed, currentVerticalSpeed, 0);
			

			
			//Move the character controller
			characterController.Move(moveDirection * Time.deltaTime);
		}
		
    }
 
    public virtual void Reset()
    {
		//Reset the current level by loading the same level again
		Application.LoadLevel(Application.loadedLevel);
        
    }
}
