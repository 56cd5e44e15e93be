/*
 * Hides the system cursor every frame and moves a custom cursor object to the mouse's world
 * position.
 */
using UnityEngine;

[System.Serializable]
public class CustomMouseCursor : MonoBehaviour 
{
  public GameObject customCursor;
  public  CustomMouseCursor() 
  {
  }

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
    Screen.showCursor = false;
    var position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    // Only x and y follow the mouse. z is fixed at -15 to keep the cursor at a set depth.
    customCursor.transform.position = new Vector3(position.x, position.y, -15);
  }

  public virtual void Main()
  {
  }

}
