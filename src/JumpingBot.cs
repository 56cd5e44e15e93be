/*
 * Bot that jumps every two seconds from a coroutine and, while airborne, drifts sideways toward
 * the player at speed. On the ground its horizontal motion is zeroed. Gravity is subtracted from
 * the vertical speed every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JumpingBot : MonoBehaviour
{
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	public GameObject player;
	public CharacterController controller;
	
	void Start ()
	{
		StartCoroutine(Jump());
	}
	
	void Update ()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		player = GameObject.FindGameObjectWithTag("Player");
		
		if(!controller.isGrounded)
		{
			// The player's position in the bot's local space; a negative x means the player is to
			// the left.
			Vector3 playerRelativePosition = transform.InverseTransformPoint(player.transform.position);
			 
			if(playerRelativePosition.x < 0)
			{
				moveDirection.x = -1;

				moveDirection = transform.TransformDirection(moveDirection);
				moveDirection.x *= speed;
			}
			 
			else if(playerRelativePosition.x > 0)
			{
				moveDirection.x = 1;
				
				moveDirection = transform.TransformDirection(moveDirection);
				moveDirection.x *= speed;
			}			
		}
		
		else
			moveDirection.x = 0;
		   
		// Apply gravity
		moveDirection.y -= gravity * Time.deltaTime;
		   
		// Move the controller
		controller.Move(moveDirection * Time.deltaTime);
	}

	IEnumerator Jump()
	{
		while(true)
		{
			// Sets the vertical speed every 2 s, whether or not the bot is grounded.
			yield return new WaitForSeconds(2);
			moveDirection.y = jumpSpeed;
		}
	}
}
