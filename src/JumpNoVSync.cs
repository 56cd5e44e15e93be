/*
 * Gives a variable-height jump. Pressing w on the ground applies jumpStrength for 0.1 s; if w is
 * still held then, it goes on for up to 0.3 s more, or until w is released. Gravity is added only
 * while the vertical speed is below terminalVelocity.
 */
using UnityEngine;

[System.Serializable]
public class JumpNoVSync : MonoBehaviour
{
	public CharacterController controller;
	public Vector3 moveDirection;
	public float gravity;
	public float jumpStrength;
	public float terminalVelocity;

	float jumpTime;
	float secondaryJumpTime;
	bool applyJump;
	bool applySecondJump;
	
	// Use this for initialization
	void Start ()
	{
		// Assumes the attached collider is a CharacterController.
		controller = (CharacterController)collider;
	}

	// Update is called once per frame
	void Update ()
	{
		Debug.Log(controller.velocity.y);
		
		if(controller.isGrounded)
		{
			moveDirection.y = 0;
			
			if(Input.GetKeyDown("w"))
			{
				jumpTime = 0;
				applyJump = true;
			}
		}
		
		if(applyJump)
		{
			moveDirection.y = jumpStrength;
			
			jumpTime += Time.deltaTime;
			
			// At 0.1 s the held key decides whether the extended phase starts.
			if(jumpTime >=0.1f)
			{
				if(Input.GetKey("w"))
				{
					secondaryJumpTime = 0;
					applySecondJump = true;
				}
				applyJump = false;
			}
		}
		
		if(applySecondJump)
		{
			moveDirection.y = jumpStrength;
			
			secondaryJumpTime += Time.deltaTime;
			
			if(secondaryJumpTime >= 0.3f)
				applySecondJump = false;
			else if(Input.GetKeyUp("w"))
				applySecondJump = false;
		}
		
		// The vector is taken from local to world space each frame.
		moveDirection = transform.TransformDirection(moveDirection);
		
		// Caps falling speed by no longer adding gravity once it reaches terminalVelocity.
		if(Mathf.Abs(controller.velocity.y) < terminalVelocity)
			moveDirection.y -= gravity * Time.deltaTime;
		
		controller.Move(moveDirection * Time.deltaTime);
	}
}
