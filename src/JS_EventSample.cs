/*
 * Empty component: its constructor and Main method do nothing.
 */
using UnityEngine;

[System.Serializable]
public class JS_EventSample : MonoBehaviour
{
  public  JS_EventSample()
  {
  }

  public virtual void Main()
  {
  }

}
