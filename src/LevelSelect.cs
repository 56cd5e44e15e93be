using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelSelect : MonoBehaviour
{
	public int currentLevel = 0;
	public GameObject[] levelsArray;
	public bool EnterLevel;
	public float xOffset;
	public int levelsCompleted;
	public LevelManager levelManger;
	public TextMesh levelText;
	public GameObject levelPreviewLock;
	
	//The current amount of time the player would racked up if they completed every level
	public float totalTime;
	
	//Level time
	public TextMesh levelMinutesText;
	public TextMesh levelSecondsText;
	public TextMesh levelMillisecondsText;
	
	//Total game time
	public TextMesh totalHoursText;
	public TextMesh totalMinutesText;
	public TextMesh totalSecondsText;
	public TextMesh totalMillisecondsText;
	
	public float levelMinutes;
	public float levelSeconds;
	public float levelMilliseconds;
	
	public tk2dSprite highLightArrow;
	
	//Level start button
	public GameObject startButton;
	
	public bool currentLevelLocked = false;
	
	public void Start ()
	{
		//Add up the best times of all levels
		for (int i = 0; i < levelsArray.Length; i++)
		{
			totalTime += levelsArray[i].GetComponent<LevelMenuItem>().bestTime;
		}
		
		// Levels below this count are unlocked each frame in Update. A missing key reads as 0, so
		// no level is unlocked.
		levelsCompleted = PlayerPrefs.GetInt("levelsUnlocked");
		
		// Example: totalTime 3725.5 gives hours 1, minutes 2, seconds 5, and 50 in the last field
		// (0.5 s times 100).
		float hours = Mathf.FloorToInt(totalTime / 60 / 60);
		float minutes = Mathf.FloorToInt((totalTime - (hours * 60 * 60)) / 60);
		float seconds = Mathf.FloorToInt(totalTime - (hours * 60 * 60 + minutes * 60));
		
		float milliseconds = (totalTime - (hours * 60 * 60 + minutes * 60 + seconds)) * 100;
			
		milliseconds = Mathf.FloorToInt(milliseconds);
		
		//Show on level select
		totalHoursText.text = hours.ToString("00");
		totalMinutesText.text = minutes.ToString("00");
		totalSecondsText.text = seconds.ToString("00");
		totalMillisecondsText.text = milliseconds.ToString("00");
	
	}
	
	public void Update ()
	{
		//The current level selected
		levelText.text = levelsArray[currentLevel].GetComponent<LevelMenuItem>().levelName;
		
		//Level time
		if (levelsArray[currentLevel].GetComponent<LevelMenuItem>().bestTime == 0)
		{
			levelMinutesText.text = "--";
			levelSecondsText.text = "--";
			levelMillisecondsText.text = "--";
		}
		else
		{
			// Example: bestTime 75.25 gives minutes 01, seconds 15, last field 25.
			levelMinutes = Mathf.FloorToInt(levelsArray[currentLevel].GetComponent<LevelMenuItem>().bestTime / 60);
			levelSeconds = Mathf.FloorToInt(levelsArray[currentLevel].GetComponent<LevelMenuItem>().bestTime % 60);
			levelMilliseconds = (levelsArray[currentLevel].GetComponent<LevelMenuItem>().bestTime - (60 * levelMinutes + levelSeconds)) * 100;
			
			//Show on level select
			levelMinutesText.text = levelMinutes.ToString("00");
			levelSecondsText.text = levelSeconds.ToString("00");
			levelMillisecondsText.text = levelMilliseconds.ToString("00");
		}
		
		//Let the player know the level is locked
		if (levelsArray[currentLevel].GetComponent<LevelMenuItem>().locked)
		{
			levelPreviewLock.active = true;
			currentLevelLocked = true;
			
			//Disable the level start button
			foreach (Transform child in startButton.transform)
			{
				child.gameObject.active = false;
			}
			
			startButton.active = false;
		}
		else
		{
			levelPreviewLock.active = false;
			currentLevelLocked = false;
			
			//Enable the level start button
			startButton.active = true;
			
			//Enable the level start button
			foreach (Transform child2 in startButton.transform)
			{
				child2.gameObject.active = true;
			}
		}
		
		//Load potential levels depending on their unlock status
		for (int j = 0; j < levelsCompleted; j++)
		{
			if (j < levelsArray.Length)
			{
				//Calls "Unlock()" in the LevelMenuItem script for this particular level
				levelsArray[j].SendMessage("Unlock", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if (Input.GetKeyDown("d") || Input.GetKeyDown("right"))
		{
			MoveMenuRight();
		}
		else if (Input.GetKeyDown("a") || Input.GetKeyDown("left"))
		{
			MoveMenuLeft();
		}
		
		// Runs after the key handling, so in the same frame the 3 set here replaces the 4 set by
		// MoveMenuLeft/MoveMenuRight. The selected level gets 5.
		for (int l = 0; l < levelsArray.Length; l++)
		{
			if (l == currentLevel)
			{
				LevelMenuItem heightScaleHigh = levelsArray[l].GetComponent<LevelMenuItem>();
				heightScaleHigh.scale = 5;
			}
			else
			{
				LevelMenuItem heightScaleLow = levelsArray[l].GetComponent<LevelMenuItem>();
				heightScaleLow.scale = 3;
			}
		}
		
		// EnterLevel lets something other than the return key request a start. Locked levels are
		// ignored.
		if (Input.GetKeyDown("return") || EnterLevel == true)
		{
			LevelMenuItem currentLevelItem = levelsArray[currentLevel].GetComponent<LevelMenuItem>();
			
			if (!currentLevelItem.locked)
			{
				// Array index k is passed as selection k + 1, so the first level is 1.
				levelManger.LoadLevelSelection(currentLevel + 1);
			}
		}
		
		// C wipes every saved pref, including levelsUnlocked.
		if (Input.GetKeyDown("c"))
		{
			PlayerPrefs.DeleteAll();
		}
		
	}
	
	/// <summary>
	/// At the first level the index and offset stay put, but the arrow fade still runs.
	/// </summary>
	public void MoveMenuLeft()
	{
		if (currentLevel > 0)
		{
			currentLevel--;
			
			// Each step shifts xOffset by 2.3, opposite to the selection direction.
			xOffset += 2.3f;
			
			for (int i = 0; i < levelsArray.Length; i++)
			{					
				if (i == currentLevel)
				{
					LevelMenuItem heightScaleHigh = levelsArray[i].GetComponent<LevelMenuItem>();
					heightScaleHigh.scale = 5;
				}
				else
				{	
					LevelMenuItem heightScaleLow = levelsArray[i].GetComponent<LevelMenuItem>();
					heightScaleLow.scale = 4;
				}
			}
			
			//Move all level item blocks
			for (int j = 0; j < levelsArray.Length; j++)
			{
				//Calls "Move()" in the LevelMenuItem script for all levels
				levelsArray[j].SendMessage("Move", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		StartCoroutine(FadeHightlightArrows());
	}
	
	public void MoveMenuRight()
	{
		if (currentLevel < levelsArray.Length - 1)
		{
			currentLevel++;
			
			xOffset -= 2.3f;
			
			//Scale all level item blocks
			for (int i = 0; i < levelsArray.Length; i++)
			{		
				if (i == currentLevel)
				{
					LevelMenuItem heightScaleHigh = levelsArray[i].GetComponent<LevelMenuItem>();
					heightScaleHigh.scale = 5;
				}
				else
				{
					LevelMenuItem heightScaleLow = levelsArray[i].GetComponent<LevelMenuItem>();
					heightScaleLow.scale = 4;
				}
			}
			
			//Move all level item blocks
			for (int j = 0; j < levelsArray.Length; j++)
			{
				//Calls "Move()" in the LevelMenuItem script for all levels
				levelsArray[j].SendMessage("Move", SendMessageOptions.DontRequireReceiver);
			}
		}
			
		StartCoroutine(FadeHightlightArrows());
	}
	
	/// <summary>
	/// Each loop runs once. Alpha drops to 0, then after 0.9 seconds returns to 1.
	/// </summary>
	public IEnumerator FadeHightlightArrows()
	{
		for(int i = 0; i >= 0; i--)
		{
			//Fade out arrows
			Color fade_0 = highLightArrow.color;
			
			fade_0.a = i;
			
			highLightArrow.color = fade_0;
		}
		
		yield return new WaitForSeconds(0.9f);
		
		for(int k = 1; k <= 1; k++)
		{
			//Fade in arrows
			Color fade_1 = highLightArrow.color;
			
			fade_1.a = k;
			
			highLightArrow.color = fade_1;
		}
	}
}
