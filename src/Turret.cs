/*
 * Runs a turret as a string state machine advanced each frame. It waits until a raycast toward the
 * player first hits the player, then turns toward them and counts how long its forward ray stays
 * on them. It then spawns a missile aimed at the player and goes back to waiting. It can fire a
 * new missile only after the previous one is destroyed.
 */
using System;

[Serializable]
public class Turret : UnityEngine.MonoBehaviour
{
	public virtual  void  Start() 
	{
		relativeUp = UnityEngine.Vector3.forward;
	}
	
	public virtual  void  Update() 
	{
		// A destroyed missile compares equal to null under Unity's equality, which reopens firing.
		if (currentMissile == null)
		{
			canFireMissile = true;
		}
		player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		UnityEngine.Vector3 dirToPlayer = (player.transform.position - transform.position).normalized;
		UnityEngine.Quaternion look;
		// Slerped look rotation
		
		if (state == "waitForPlayer")
		{
			if (UnityEngine.Physics.Raycast(transform.position, dirToPlayer, out rayHit))
			{
				if (rayHit.transform.tag == "Player")
				{
					state = "trackPlayer";
				}
			}
		}
		else
		{
			if (state == "trackPlayer")
			{
				relativePos = player.transform.position - transform.position;
				// the second argument, upwards, defines the rotation around the axis defined by the first argument
				look = UnityEngine.Quaternion.LookRotation(relativePos, relativeUp);
				// Slerp moves deltaTime times rotationDamping of the way each frame; at 60 fps
				// with damping 6 that is a tenth of the remaining turn.
				transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, look, UnityEngine.Time.deltaTime * rotationDamping);
				// Tests the turret's facing, not dirToPlayer, so aim time builds only once it
				// actually points at the player.
				if (UnityEngine.Physics.Raycast(transform.position, transform.forward, out rayHit))
				{
					if (rayHit.transform.tag == "Player")
					{
						timePlayerIsInSight += UnityEngine.Time.deltaTime;
					}
					else
					{
						timePlayerIsInSight = 0f;
						state = "waitForPlayer";
					}
				}
				if (timePlayerIsInSight >= 0.1f && canFireMissile)
				{
					state = "fireMissle";
					timePlayerIsInSight = 0f;
				}
			}
			else
			{
				if (state == "fireMissle")
				{
					currentMissile = UnityEngine.Object.Instantiate(missile, missileSpawnPoint.transform.position, transform.rotation) as UnityEngine.GameObject;
					(currentMissile.GetComponent(typeof(Missile)) as Missile).direction = dirToPlayer;
					canFireMissile = false;
					state = "waitForPlayer";
				}
			}
		}
	}
	
	public virtual  void  Main() 
	{
	}
	
	public UnityEngine.GameObject player;
	
	public float rotationDamping;
	
	public string state;
	
	public UnityEngine.RaycastHit rayHit;
	
	public float timePlayerIsInSight;
	
	public UnityEngine.GameObject missile;
	
	public float missileFiringTime;
	
	public UnityEngine.Vector3 relativeUp;
	
	public UnityEngine.Vector3 relativePos;
	
	public bool canFireMissile;
	
	public UnityEngine.GameObject currentMissile;
	
	public UnityEngine.GameObject missileSpawnPoint;
}
