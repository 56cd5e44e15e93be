/*
 * Each frame, sets one of two flags to tell whether the tagged player is left or right of this
 * object in local space. It also forwards a Disable message to a PlayMaker FSM as its Disabled
 * event.
 */
using UnityEngine;

[System.Serializable]
public class CheckIfLeftOrRight : MonoBehaviour 
{
  public Transform player;
  public bool left;
  public bool right;
  public PlayMakerFSM FSM;
  public  CheckIfLeftOrRight() 
  {
  }

  public virtual void Update()
  {
    player = GameObject.FindGameObjectWithTag("Player").transform;
    var playerRelativePosition = transform.InverseTransformPoint(player.position);
    // If local x is exactly 0, both flags keep their previous values.
    if (playerRelativePosition.x < 0)
    {
      left = true;
      right = false;
    }
    else
    {
      if (playerRelativePosition.x > 0)
      {
        left = false;
        right = true;
      }
    }
  }
  /// <summary>
  /// Disc calls this through SendMessage when it strikes an object tagged Enemy.
  /// </summary>
  public virtual void Disable()
  {
    print("Disable");
    FSM.SendEvent("Disabled");
  }

  public virtual void Main()
  {
  }

}
