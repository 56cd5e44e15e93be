/*
 * Works like the ground patroller, but it turns to face the player whenever it has line of sight
 * to them. It only walks while a horizontal ray in its facing direction hits the player. Update
 * sets the state and the visibility flag, and FixedUpdate moves the rigidbody from both. Wall and
 * ledge checks still reverse its direction, and a hitBox child is rotated to match the facing.
 * After a stun it is tagged Solid again, not Enemy.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class Bot2 : MonoBehaviour 
{
  public float patrolSpeed;
  public string state;
  public tk2dAnimatedSprite characterSprite;
  public tk2dSpriteAnimation spriteAnimation;
  public bool canMove;
  public GameObject explosion;
  public Transform player;
  public bool playerVisible;
  public Vector3 rayDirection;
  public Transform hitBox;
  private float wallCheckRayLength;
  private float groundCheckRayLength;
  private float headCheckRayLength;
  public  Bot2() 
  {
    state = "patrollingLeft";
    wallCheckRayLength = 0.5f;
    groundCheckRayLength = 0.5f;
    headCheckRayLength = 0.5f;
  }

  public virtual void Start()
  {
    StartCoroutine_Auto(StartDelay());
  }

  public virtual void Update()
  {
    var unityLayerMask = 4096;
    // Inverting 4096 leaves every layer hittable except the one in bit 12.
    unityLayerMask = ~unityLayerMask;
    if (canMove)
    {
      // The player is looked up by tag on every frame while the bot can move.
      player = GameObject.FindGameObjectWithTag("Player").transform;
      var playerRelativePosition = transform.InverseTransformPoint(player.position);
      RaycastHit hitPlayer;
      var playerDirection = (player.position - transform.position).normalized;
      if (Physics.Raycast(transform.position, playerDirection, out hitPlayer, Mathf.Infinity, unityLayerMask) && hitPlayer.transform.tag == "Player")
      {
        // A dead zone of 0.1 on local x keeps the facing unchanged when the player is almost
        // straight above or below.
        if (playerRelativePosition.x < -0.1)
        {
          state = "patrollingLeft";
        }
        else
        {
          if (playerRelativePosition.x > 0.1)
          {
            state = "patrollingRight";
          }
        }
      }
      RaycastHit hit;
      // rayDirection is still the one set on the previous frame, because it is only updated
      // further down. After a turn, the visibility check looks the old way for one frame.
      if (Physics.Raycast(transform.position, rayDirection, out hit, Mathf.Infinity, unityLayerMask))
      {
        // The first object hit counts, so a wall between the bot and the player hides the player.
        if (hit.transform.tag == "Player")
        {
          playerVisible = true;
        }
        else
        {
          playerVisible = false;
        }
      }
      else
      {
        playerVisible = false;
      }
      RaycastHit groundHit;
      RaycastHit forwardWallHit;
      if (state == "patrollingLeft")
      {
        // The hit box is rotated 0 degrees about y when facing left and 180 degrees when facing
        // right.
        hitBox.rotation = Quaternion.Euler(0, 0, 0);
        PlayAnim("left");
        rayDirection = new Vector3(-1, 0, 0);
        if (Physics.Raycast(transform.position, -transform.right, out forwardWallHit, wallCheckRayLength, unityLayerMask) && forwardWallHit.transform.tag == "Solid")
        {
          state = "patrollingRight";
        }
        // The ground probe starts 0.2 units ahead and points 0.5 units down. With no ground, or
        // ground that is not Solid, the bot turns around.
        if (Physics.Raycast(new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z), -transform.up, out groundHit, groundCheckRayLength, unityLayerMask))
        {
          if (groundHit.transform.tag != "Solid")
          {
            state = "patrollingRight";
          }
        }
        else
        {
          state = "patrollingRight";
        }
        // The ground probe is drawn in the Scene view only, for debugging.
        Debug.DrawRay(new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z), (-transform.up)*groundCheckRayLength, Color.red);
      }
      else
      {
        if (state == "patrollingRight")
        {
          hitBox.rotation = Quaternion.Euler(0, 180, 0);
          PlayAnim("right");
          rayDirection = new Vector3(1, 0, 0);
          if (Physics.Raycast(transform.position, transform.right, out forwardWallHit, wallCheckRayLength, unityLayerMask) && forwardWallHit.transform.tag == "Solid")
          {
            state = "patrollingLeft";
          }
          if (Physics.Raycast(new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z), -transform.up, out groundHit, groundCheckRayLength, unityLayerMask))
          {
            if (groundHit.transform.tag != "Solid")
            {
              state = "patrollingLeft";
            }
          }
          else
          {
            state = "patrollingLeft";
          }
          Debug.DrawRay(new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z), (-transform.up)*groundCheckRayLength, Color.red);
        }
      }
    }
  }

  public virtual void FixedUpdate()
  {
    if (canMove)
    {
      // The bot stands still unless the facing ray sees the player. It only approaches a player it
      // is facing.
      if (state == "patrollingLeft" && playerVisible)
      {
        rigidbody.MovePosition(rigidbody.position + -Vector3.right*patrolSpeed*Time.deltaTime);
      }
      else
      {
        if (state == "patrollingRight" && playerVisible)
        {
          rigidbody.MovePosition(rigidbody.position + Vector3.right*patrolSpeed*Time.deltaTime);
        }
      }
    }
  }

  public virtual void OnTriggerEnter(Collider other)
  {
    if (other.gameObject.tag == "Player")
    {
      // DontRequireReceiver keeps the message from logging an error when the player has no Reset
      // method.
      other.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
      state = "attack";
      Instantiate(explosion, transform.position, Quaternion.identity);
      Destroy(gameObject);
    }
  }

  /// <summary>
  /// Stuns the bot for 2 seconds: canMove is off, audio is muted, the collider is disabled and the
  /// tag is cleared. Afterwards it is retagged Solid, which Disc treats as a bouncing wall.
  /// </summary>
  public virtual IEnumerator Disable()
  {
    canMove = false;
    audio.mute = true;
    collider.enabled = false;
    gameObject.tag = "Untagged";
    if (state == "patrollingRight")
    {
      PlayAnim("righthit");
    }
    else
    {
      if (state == "patrollingLeft")
      {
        PlayAnim("lefthit");
      }
    }
    yield return new WaitForSeconds(2);
    audio.mute = false;
    gameObject.tag = "Solid";
    collider.enabled = true;
    canMove = true;
  }

  public virtual void PlayAnim(string animationClip)
  {
    var clipID = spriteAnimation.GetClipIdByName(animationClip);
    // The clip is restarted only when a different one is requested.
    if (characterSprite.clipId != clipID)
    {
      characterSprite.Stop();
      if (!characterSprite.Playing)
      {
        characterSprite.Play(animationClip);
      }
    }
  }

  public virtual IEnumerator StartDelay()
  {
    // canMove stays false for 3 seconds after Start.
    yield return new WaitForSeconds(3);
    canMove = true;
  }

  public virtual void Main()
  {
  }

}
