using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
	public bool playMusic = true;
	
	public void Awake ()
	{
		// Survives scene loads, so the music keeps playing across levels; the copy that a
		// reloaded scene brings removes itself, so only one plays.
		if (GameObject.FindGameObjectsWithTag("MusicPlayer").Length > 1)
		{
			Destroy (gameObject);
			return;
		}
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
