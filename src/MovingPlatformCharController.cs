/*
 * Moves the attached CharacterController by direction times speed each frame, scaled by frame time
 * so speed is per second.
 */
using UnityEngine;

[System.Serializable]
public class MovingPlatformCharController : MonoBehaviour
{
	public float speed;
	
	public CharacterController controller;
	public Vector3 direction;
	
	public void Start ()
	{
		controller = GetComponent(typeof (CharacterController)) as CharacterController;
	}
	
	public void Update ()
	{
		controller.Move(direction * speed * Time.deltaTime);
	}
}
