/*
 * Turns this object every frame to face the rayHitPosition point held by the assigned ThrowDisc
 * component.
 */
using UnityEngine;

[System.Serializable]
public class AimingTarget : MonoBehaviour 
{
  public ThrowDisc throwDiscScript;
  public  AimingTarget() 
  {
  }

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
    transform.LookAt(throwDiscScript.rayHitPosition);
  }

  public virtual void Main()
  {
  }

}
