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
    // Hides the system cursor every frame, so it stays hidden after focus changes.
    Screen.showCursor = false;
    // Mouse position has z of zero, so this assumes an orthographic camera.
    var position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    float cursorPosX;
    cursorPosX = position.x;
    var cursorPositionX = customCursor.transform.position;
    cursorPositionX.x = cursorPosX;
    customCursor.transform.position = cursorPositionX;
    float cursorPosY;
    cursorPosY = position.y;
    var cursorPositionY = customCursor.transform.position;
    cursorPositionY.y = cursorPosY;
    customCursor.transform.position = cursorPositionY;
    float cursorPosZ;
    // Fixed depth of -15 keeps the cursor in front of the scene.
    cursorPosZ = -15;
    var cursorPositionZ = customCursor.transform.position;
    cursorPositionZ.z = cursorPosZ;
    customCursor.transform.position = cursorPositionZ;
  }

  public virtual void Main()
  {
  }

}
