/*
 * Writes a log entry whenever a physics collision starts with an object tagged Solid.
 */
using UnityEngine;

[System.Serializable]
public class DetectDiscCollision : MonoBehaviour 
{
  public  DetectDiscCollision() 
  {
  }

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
  }
  public virtual void OnCollisionEnter(Collision collision)
  {
    if (collision.gameObject.tag == "Solid")
    {
      Debug.Log("Hit Solid");
    }
  }

  public virtual void Main()
  {
  }

}
