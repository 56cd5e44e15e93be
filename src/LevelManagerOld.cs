using UnityEngine;

[System.Serializable]
public class LevelManagerOld : MonoBehaviour
{
	public int nextLevel;
	public int levelToLoad;
	public bool isPaused;
	public New2DCharacterControls playerScript;
	
	void Awake() 
	{
		// Persists across scene loads.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isPaused)
		{
			Time.timeScale = 0;
			// Control is reset every frame from the pause flag, while a player script is set.
			if(playerScript != null)
				playerScript.canControl = false;
			if(Input.GetKeyDown("escape"))
				isPaused = false;
		}
		else
		{
			Time.timeScale = 1;
			if(playerScript != null)
				playerScript.canControl = true;
			if(Input.GetKeyDown("escape"))
				isPaused = true;
		}
	}
	
	public virtual void LoadNextLevel ()
	{
		int currentLevel = Application.loadedLevel;
		
		nextLevel = currentLevel + 1;
		
		int levelsCompleted = PlayerPrefs.GetInt("LevelsCompleted");
		
		// Stores the raw scene index, with no offset for menu scenes.
		if(levelsCompleted < currentLevel)
			PlayerPrefs.SetInt("LevelsCompleted",currentLevel);
		
		Application.LoadLevel(nextLevel);
	}
}
