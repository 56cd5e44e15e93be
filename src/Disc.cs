/*
 * Moves a thrown disc along direction. Each frame a ray cast ahead decides what the disc meets
 * within 0.2 units. A Solid object reflects it and plays a pitched sound. An Enemy reflects it and
 * receives Disable. Reaching the player re-enables throwing and removes the disc. Holding the
 * right mouse button pulls the disc back toward the player while it can see them. Four public
 * methods set the direction to an axis, with the same sound.
 */
using UnityEngine;

[System.Serializable]
public class Disc : MonoBehaviour 
{
  public Vector3 direction;
  public float speed;
  public Transform discModel;
  public Transform player;
  public ThrowDisc playerThrowingScript;
  public bool DiscHitWall;
  public Vector3 nextDirection;
  public  Disc() 
  {
  }

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
    RaycastHit hitWall;
    if (Physics.Raycast(transform.position, direction, out hitWall))
    {
      // The model faces the point the ray hits, so it faces ahead even before any bounce.
      discModel.LookAt(hitWall.point);
      // The reflected direction is computed every frame but only used once the disc is within 0.2
      // units.
      nextDirection = Vector3.Reflect(direction, hitWall.normal).normalized;
      if (hitWall.distance < 0.2)
      {
        if (hitWall.transform.tag == "Player")
        {
          // Catching the disc lets the player throw again and removes this disc.
          DiscHitWall = true;
          playerThrowingScript.canThrowDisc = true;
          Destroy(gameObject);
        }
        else
        {
          if (hitWall.transform.tag == "Solid")
          {
            direction = nextDirection;
            audio.pitch = Random.Range(0.8f, 1f);
            audio.Play();
            DiscHitWall = true;
          }
          else
          {
            if (hitWall.transform.tag == "Enemy")
            {
              direction = nextDirection;
              // The enemy is not destroyed here. Bots react by stunning themselves for 2 seconds.
              hitWall.transform.gameObject.SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
            }
          }
        }
      }
    }
    var hitPlayerUnityLayerMask = 4096;
    // Inverting 4096 excludes the bit 12 layer from the recall line of sight.
    hitPlayerUnityLayerMask = ~hitPlayerUnityLayerMask;
    RaycastHit hit;
    // Recall needs the right mouse button held and a clear ray whose first hit is the player. A
    // wall in between stops the recall.
    if (Physics.Raycast(transform.position, (player.position - transform.position).normalized, out hit, Mathf.Infinity, hitPlayerUnityLayerMask) && hit.transform.tag == "Player" && Input.GetMouseButton(1))
    {
      direction = (player.position - transform.position).normalized;
    }
    // Translate moves in the disc's local space by default, so direction is applied relative to
    // its rotation.
    transform.Translate(direction*Time.deltaTime*speed);
  }
  public virtual void SendUpwards()
  {
    direction = new Vector3(0, 1, 0);
    audio.pitch = Random.Range(0.8f, 1f);
    audio.Play();
    DiscHitWall = true;
  }
  public virtual void SendDownWards()
  {
    direction = new Vector3(0, -1, 0);
    audio.pitch = Random.Range(0.8f, 1f);
    audio.Play();
    DiscHitWall = true;
  }
  public virtual void SendLeft()
  {
    direction = new Vector3(-1, 0, 0);
    audio.pitch = Random.Range(0.8f, 1f);
    audio.Play();
    DiscHitWall = true;
  }
  public virtual void SendRight()
  {
    direction = new Vector3(1, 0, 0);
    audio.pitch = Random.Range(0.8f, 1f);
    audio.Play();
    DiscHitWall = true;
  }

  public virtual void Main()
  {
  }

}
