/*
 * Holds a single flag: Render clears it and DontRender sets it. The component has no behaviour
 * besides that.
 */
using UnityEngine;

[System.Serializable]
public class ControlRender : MonoBehaviour 
{
  public bool discisshot1;
  public  ControlRender() 
  {
  }

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
  }
  public virtual void Render()
  {
    discisshot1 = false;
  }
  public virtual void DontRender()
  {
    discisshot1 = true;
  }

  public virtual void Main()
  {
  }

}
