using UnityEngine;

[System.Serializable]
public class HideMouse : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// The cursor stays hidden until something shows it again.
		Screen.showCursor = false;
	}
}
