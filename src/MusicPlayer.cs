using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
	public bool playMusic = true;
	
	public void Awake ()
	{
		// Survives scene loads, so the music keeps playing across levels.
		DontDestroyOnLoad (gameObject);
		
		if (playMusic == true)
		{
			audio.Play();
		}
	}
	
	public void Start ()
	{

	}
	
	public void Update ()
	{
	
	}
}
