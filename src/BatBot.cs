/*
 * Drives a flying enemy through a string state machine, moving it with a CharacterController. It
 * climbs until it is close to a ceiling and then rests there. When it rests and gets a clear line
 * of sight to the player, it chases the point where it last saw them. When that sight is blocked,
 * it records the player's positions as trail markers and follows them one by one. It goes back to
 * chasing as soon as it sees the player again.
 */
using UnityEngine;

[System.Serializable]
public class BatBot : MonoBehaviour 
{
  public CharacterController controller;
  public float speed;
  public Vector3 direction;
  public Transform player;
  public string state;
  public Vector3 positionPlayerLastSeen;
  public Vector3[] trackerMarkers;
  public int trackerAddCounter;
  public int trackerCurrentTarget;
  public GameObject trackMarkerObject;
  public BatBot() 
  {
    // State names are compared as exact strings in Update, so any new or renamed state must match
    // those literals.
    state = "GoToRestingPoint";
  }

  public virtual void Start()
  {
    player = GameObject.FindGameObjectWithTag("Player").transform;
    // The cast expects the attached collider to be a CharacterController and throws an
    // InvalidCastException if it is any other collider type.
    controller = (CharacterController)collider;
  }
  public virtual void Update()
  {
    var directionToPlayer = (player.position - transform.position).normalized;
    if (state == "GoToRestingPoint")
    {
      RaycastHit hitUp;
      // If the upward ray hits nothing, the bat neither moves nor starts resting, and it stays in
      // this state.
      if (Physics.Raycast(transform.position, Vector3.up, out hitUp))
      {
        // The bat keeps climbing at speed until the ceiling is 0.5 units or less above it.
        if (hitUp.distance > 0.5)
        {
          direction = Vector3.up*speed;
          controller.Move(direction*Time.deltaTime);
        }
        else
        {
          state = "Resting";
        }
      }
    }
    else
    {
      if (state == "Resting")
      {
        RaycastHit hitPlayer;
        // The ray starts at the bat and ignores layers, so any object between the bat and the
        // player blocks the spotting.
        if (Physics.Raycast(transform.position, directionToPlayer, out hitPlayer) && (hitPlayer.transform.tag == "Player"))
        {
          positionPlayerLastSeen = hitPlayer.point;
          state = "Chase";
        }
      }
      else
      {
        if (state == "Chase")
        {
          // Chase clears the trail on every frame, so Track always starts from an empty marker
          // list. It destroys up to trackerMarkers.Length objects tagged Markers.
          trackerAddCounter = 0;
          trackerCurrentTarget = 0;
          var foundMarkers = GameObject.FindGameObjectsWithTag("Markers");
          for (var i = 0; i < trackerMarkers.Length; i++)
          {
            if (i < foundMarkers.Length)
            {
              Destroy(foundMarkers[i].gameObject);
            }
            trackerMarkers[i] = Vector3.zero;
          }
          RaycastHit hitPlayer;
          if (Physics.Raycast(transform.position, directionToPlayer, out hitPlayer))
          {
            if (hitPlayer.transform.tag == "Player")
            {
              positionPlayerLastSeen = hitPlayer.point;
            }
            else
            {
              // Line of sight is lost here, so the last seen point becomes the first marker of the
              // trail. If the ray hits nothing, the bat stays in Chase.
              trackerMarkers[0] = positionPlayerLastSeen;
              state = "Track";
            }
          }
          // The bat does not aim at the point itself but at a point beside it, chosen by the
          // point's side in the bat's local space. Example: last seen point (2,3,0) to the left of
          // and below the bat gives a target of (2.3,2.5,0). If the local x is exactly 0, the
          // target stays Vector3.zero, the world origin.
          var relativePosition = transform.InverseTransformPoint(positionPlayerLastSeen);
          var offsetedTarget = Vector3.zero;
          if (relativePosition.x < 0)
          {
            offsetedTarget = new Vector3(positionPlayerLastSeen.x + 0.3f, positionPlayerLastSeen.y, positionPlayerLastSeen.z);
            if (relativePosition.y < 0)
            {
              offsetedTarget = new Vector3(offsetedTarget.x, offsetedTarget.y - 0.5f, offsetedTarget.z);
            }
          }
          else
          {
            if (relativePosition.x > 0)
            {
              offsetedTarget = new Vector3(positionPlayerLastSeen.x - 0.3f, positionPlayerLastSeen.y, positionPlayerLastSeen.z);
              if (relativePosition.y > 0)
              {
                offsetedTarget = new Vector3(offsetedTarget.x, offsetedTarget.y + 0.5f, offsetedTarget.z);
              }
            }
          }
          var targetDirection = (offsetedTarget - transform.position).normalized;
          direction = targetDirection*speed;
          controller.Move(direction*Time.deltaTime);
        }
        else
        {
          if (state == "Track")
          {
            RaycastHit hitPlayer2;
            // The switch to Chase takes effect on the next frame, because the rest of this Track
            // frame still runs.
            if (Physics.Raycast(transform.position, directionToPlayer, out hitPlayer2) && (hitPlayer2.transform.tag == "Player"))
            {
              state = "Chase";
            }
            // A new marker is added only when the player has moved more than 0.1 from the newest
            // marker and a free slot is left, since index 0 holds the seed. A visible marker
            // object is spawned at the same place, and Chase later destroys it by its tag.
            if (trackerAddCounter < trackerMarkers.Length - 1 && Vector3.Distance(player.position, trackerMarkers[trackerAddCounter]) > 0.1)
            {
              Instantiate(trackMarkerObject, player.position, Quaternion.identity);
              trackerMarkers[trackerAddCounter + 1] = player.position;
              trackerAddCounter++;
            }
            // The side offsets here are larger than in Chase and not symmetric. On the left side,
            // the target is +1 in x and, if also below, -1 in y. On the right side, it is -1.5 in
            // x and, if also above, -1.5 in y.
            var relativePosition2 = transform.InverseTransformPoint(trackerMarkers[trackerCurrentTarget]);
            var offsetedTarget2 = Vector3.zero;
            if (relativePosition2.x < 0)
            {
              offsetedTarget2 = new Vector3(trackerMarkers[trackerCurrentTarget].x + 1, trackerMarkers[trackerCurrentTarget].y, trackerMarkers[trackerCurrentTarget].z);
              if (relativePosition2.y < 0)
              {
                offsetedTarget2 = new Vector3(offsetedTarget2.x, trackerMarkers[trackerCurrentTarget].y - 1.0f, trackerMarkers[trackerCurrentTarget].z);
              }
            }
            else
            {
              if (relativePosition2.x > 0)
              {
                offsetedTarget2 = new Vector3(trackerMarkers[trackerCurrentTarget].x - 1.5f, trackerMarkers[trackerCurrentTarget].y, trackerMarkers[trackerCurrentTarget].z);
                if (relativePosition2.y > 0)
                {
                  offsetedTarget2 = new Vector3(offsetedTarget2.x, trackerMarkers[trackerCurrentTarget].y - 1.5f, trackerMarkers[trackerCurrentTarget].z);
                }
              }
            }
            if (trackerCurrentTarget < trackerMarkers.Length)
            {
              // The bat moves on to the next marker once it is within 0.1 of the offset target. It
              // stops advancing at the last index and keeps steering toward that marker.
              if (Vector3.Distance(transform.position, offsetedTarget2) < 0.1 && trackerCurrentTarget < trackerMarkers.Length - 1)
              {
                trackerCurrentTarget++;
              }
              var targetDirection2 = (offsetedTarget2 - transform.position).normalized;
              direction = targetDirection2*speed;
              controller.Move(direction*Time.deltaTime);
            }
          }
        }
      }
    }
  }

  public virtual void Main()
  {
  }

}
