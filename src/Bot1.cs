/*
 * Moves a ground enemy left and right along a platform. Update picks the walking direction by
 * turning around at Solid walls and at ledges. FixedUpdate moves the rigidbody in that direction.
 * Movement waits 3 seconds after Start. The Disable coroutine stuns the enemy for 2 seconds. If
 * the enemy touches the player, it resets the player and destroys itself with an explosion.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class Bot1 : MonoBehaviour 
{
  public float patrolSpeed;
  public string state;
  public tk2dAnimatedSprite characterSprite;
  public tk2dSpriteAnimation spriteAnimation;
  public bool canMove;
  public GameObject explosion;
  private float wallCheckRayLength;
  private float groundCheckRayLength;
  private float headCheckRayLength;
  public  Bot1() 
  {
    // Every ray check below is 0.5 units long.
    state = "patrollingLeft";
    wallCheckRayLength = 0.5f;
    groundCheckRayLength = 0.5f;
    headCheckRayLength = 0.5f;
  }

  public virtual void Start()
  {
    // canMove stays false until this coroutine finishes, so both Update and FixedUpdate do nothing
    // for the first 3 seconds.
    StartCoroutine_Auto(StartDelay());
  }

  public virtual void Update()
  {
    if (canMove)
    {
      RaycastHit hit;
      RaycastHit groundHit;
      var unityLayerMask = 4096;
      // Inverting 4096 leaves every layer hittable except the one in bit 12.
      unityLayerMask = ~unityLayerMask;
      if (state == "patrollingLeft")
      {
        PlayAnim("left");
        // A Solid object within 0.5 units in the walking direction turns the bot around.
        if (Physics.Raycast(transform.position, -transform.right, out hit, wallCheckRayLength, unityLayerMask) && hit.transform.tag == "Solid")
        {
          state = "patrollingRight";
        }
        // The ground probe starts 0.2 units ahead in the walking direction and points 0.5 units
        // down. If it finds no ground, or ground that is not tagged Solid, the bot turns before it
        // walks off the ledge.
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
      }
      else
      {
        if (state == "patrollingRight")
        {
          PlayAnim("right");
          if (Physics.Raycast(transform.position, transform.right, out hit, wallCheckRayLength, unityLayerMask) && hit.transform.tag == "Solid")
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
        }
      }
    }
  }

  public virtual void FixedUpdate()
  {
    if (canMove)
    {
      if (state == "patrollingLeft")
      {
        // In FixedUpdate, Time.deltaTime returns the fixed timestep. Example: a patrolSpeed of 2
        // and a step of 0.02 move the bot 0.04 units per physics step.
        rigidbody.MovePosition(rigidbody.position + -Vector3.right*patrolSpeed*Time.deltaTime);
      }
      else
      {
        if (state == "patrollingRight")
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
  /// While stunned, the bot is untagged, silent, without a collider and still. After 2 seconds it
  /// is tagged Enemy again.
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
    gameObject.tag = "Enemy";
    collider.enabled = true;
    canMove = true;
  }

  public virtual void PlayAnim(string animationClip)
  {
    var clipID = spriteAnimation.GetClipIdByName(animationClip);
    // The clip is restarted only when it differs from the current one, so calling PlayAnim every
    // frame does not restart the animation.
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
    yield return new WaitForSeconds(3);
    canMove = true;
  }

  public virtual void Main()
  {
  }

}
