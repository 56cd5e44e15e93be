/*
 * Sets up and runs a level scene. Start spawns the character saved in PlayerPrefs, reuses or
 * creates a music player, and counts playable levels as all scenes minus the leading and trailing
 * non-level scenes. Update handles pause and the debug keys and refreshes the level indices that
 * the load methods read. Level numbers map to scene indices by adding scenesBeforeFisrtLevel: with
 * 2 leading scenes, level 3 is scene 5.
 */
using UnityEngine;

[System.Serializable]
public class LevelManager : MonoBehaviour
{
	public int scenesBeforeFisrtLevel;
	public int scenesAfterLastLevel;
	public GameObject dManPrefab;
	public GameObject guyPrefab;
	public GameObject tomPrefab;
	public bool stratWithDisc = true;
	public bool spawnPlayer = true;
	public bool canPause;
	public GameObject musicPlayer;
	public GameObject currentMusicPlayer;
	public string characterSelection;
	
	private New2DCharacterControls playerScript;
	private int currentLevel;
	private int nextLevel;
	private int scenesInGame;
	private int levelsInGame;
	private int levelsUnlocked;
	public bool isPaused;
	
	
	void Awake() 
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// With no saved selection, the default is "Dman".
		if(string.IsNullOrEmpty(PlayerPrefs.GetString("SelectedCharacter")))
			characterSelection = "Dman";
		else
			characterSelection = PlayerPrefs.GetString("SelectedCharacter");
		
		if(spawnPlayer)
		{
			if(characterSelection == "Dman")
			{
				if(dManPrefab != null)
				{
					// The prefab field is replaced by the spawned instance, whose controls script
					// is kept.
					dManPrefab = (GameObject)Instantiate(dManPrefab, transform.position, Quaternion.identity);
					playerScript = (New2DCharacterControls)dManPrefab.GetComponent("New2DCharacterControls");
				}
			}
			else if(characterSelection == "Guy" && guyPrefab != null)
			{
				guyPrefab = (GameObject)Instantiate(guyPrefab, transform.position, Quaternion.identity);
				playerScript = (New2DCharacterControls)guyPrefab.GetComponent("New2DCharacterControls");
			}
			
			if(characterSelection == "Tom" && tomPrefab != null)
			{
				tomPrefab = (GameObject)Instantiate(tomPrefab, transform.position, Quaternion.identity);
				playerScript = (New2DCharacterControls)tomPrefab.GetComponent("New2DCharacterControls");
			}
		}
		
		// A music player found by tag is reused; otherwise one is created far off at
		// (-1000,-1000,-1000).
		if(GameObject.FindWithTag("MusicPlayer") == null)
			currentMusicPlayer = (GameObject)Instantiate(musicPlayer, new Vector3(-1000,-1000,-1000), Quaternion.identity);
		else
			currentMusicPlayer = GameObject.FindWithTag("MusicPlayer");
		
		
		scenesInGame = Application.levelCount;
		
		// For example, 13 scenes with 2 before and 1 after gives 10 levels.
		levelsInGame = scenesInGame - (scenesBeforeFisrtLevel + scenesAfterLastLevel);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(stratWithDisc)
		{
			
		}
		else
		{
			// Without starting with the disc, throwing and its animation are blocked every frame.
			if(playerScript != null)
			{
				playerScript.throwingScript.canThrowDisc = false;
				playerScript.canPlayThrowAnimation = false;
			}
		}
		
		
		// The load methods use these values from the latest Update.
		currentLevel = Application.loadedLevel;
		nextLevel = currentLevel + 1;
		levelsUnlocked = PlayerPrefs.GetInt("levelsUnlocked");
		
		if(canPause)
		{
			// Escape toggles pause; timeScale 0 stops physics and scaled time, while Update still
			// runs to read the key.
			if(isPaused)
			{
				Time.timeScale = 0;
				
				if(Input.GetKeyDown("escape"))
				{
					if(playerScript != null)
						playerScript.canControl = true;
					
					isPaused = false;
				}
			}
			else
			{
				Time.timeScale = 1;
				
				if(Input.GetKeyDown("escape"))
				{
					if(playerScript != null)
						playerScript.canControl = false;
					
					isPaused = true;
				}
			}
		}
		else
			Time.timeScale = 1;
		
		if(Input.GetButtonDown("Reset"))
		{
			ReloadCurrentLevel();
		}
		
		// Skipping needs l held while n is pressed.
		if(Input.GetKey("l") && Input.GetKeyDown("n"))
		{
			SkipLevel();
		}
		
		// Pressing y erases all saved progress and starts over.
		if(Input.GetKeyDown("y"))
		{
			LoadNewGame();
		}
	}
	
	public virtual void SkipLevel ()
	{
		Lumos.Event("SkippedLevel");
		
		// With 2 leading scenes and next scene 5, level 3 is stored if it is below levelsInGame
		// and above levelsUnlocked, so progress only grows.
		if(nextLevel - scenesBeforeFisrtLevel < levelsInGame && nextLevel - scenesBeforeFisrtLevel > levelsUnlocked)
			PlayerPrefs.SetInt("levelsUnlocked", nextLevel - scenesBeforeFisrtLevel);
		
		if(nextLevel < scenesInGame)
			Application.LoadLevel(nextLevel);
	}
	
	public virtual void LoadNextLevel ()
	{
		//New Way of recording levels
		Lumos.Event("Level Complete");
		
		//Start of Old way of recording levels
		if(nextLevel - scenesBeforeFisrtLevel < levelsInGame && nextLevel - scenesBeforeFisrtLevel > levelsUnlocked)
			PlayerPrefs.SetInt("levelsUnlocked", nextLevel - scenesBeforeFisrtLevel);
		//End of Old way of recording levels
		
		if(nextLevel < scenesInGame)
			Application.LoadLevel(nextLevel);
	}
	
	public virtual void LoadLatestLevel ()
	{
		// Out-of-range or zero progress starts a new game; otherwise it loads the latest unlocked
		// level, e.g. 4 → scene 6.
		if(levelsUnlocked > levelsInGame)
			LoadNewGame();
		else if(levelsUnlocked == 0)
			LoadNewGame();
		else
			Application.LoadLevel(levelsUnlocked + scenesBeforeFisrtLevel);
	}
	
	public virtual void LoadLevelSelection (int level)
	{
		// Allows one level past the unlocked count: with 4 unlocked, levels up to 5 load.
		if(level <= levelsUnlocked + 1)
			Application.LoadLevel(level + scenesBeforeFisrtLevel);
	}
	
	public virtual void LoadNewGame ()
	{
		// Deletes every PlayerPrefs key, including the character selection and best times, then
		// loads level 1.
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(scenesBeforeFisrtLevel + 1);
	}
	
	public virtual void ReloadCurrentLevel ()
	{
		Lumos.Event("Restarted Level");
		Application.LoadLevel(currentLevel);
	}
	
	/// <summary>
	/// Clears pause, restores time scale and returns control to the player script.
	/// </summary>
	public virtual void UnPause ()
	{
		isPaused = false;
		Time.timeScale = 1;
		playerScript.canControl = true;
	}
}
