using UnityEngine;

[System.Serializable]
public class DontRenderOnPlay : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Hidden when play starts, so it shows in the editor but not in game.
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
