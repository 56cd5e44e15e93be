/*
 * Times a level run between Timer and SaveTime, showing minutes, seconds and hundredths. It keeps
 * a per-level best time and a finished-with-disc flag in PlayerPrefs.
 */
using UnityEngine;

public class TrackTime : MonoBehaviour {

	public float totalTime;
	public bool canCount = false;
	public string levelNameTime;
	public float bestTime;
	public bool finishedLevelWithDisc = false;
	public GameObject discIcon;
	
	private Object textMeshComponent;
	public TextMesh minutesText;
	public TextMesh secondsText;
	public TextMesh millisecondsText;

	void Start () {
		textMeshComponent = GetComponent(typeof(TextMesh));

		levelNameTime = Application.loadedLevelName +" Best Time";
		// A missing key reads as 0, which SaveTime treats as no record yet.
		bestTime = PlayerPrefs.GetFloat(levelNameTime);

		discIcon = GameObject.FindGameObjectWithTag("DiscIcon");
		
		if(PlayerPrefs.GetInt(Application.loadedLevelName +" Finished With Disc")==1)
		{
			finishedLevelWithDisc = true;
		}
	}
	
	void Update () {
		if(canCount == true)
		{
			totalTime += Time.deltaTime;
			
			var minutes = Mathf.FloorToInt(totalTime / 60F);
			var seconds = Mathf.FloorToInt(totalTime - minutes * 60);
			// For example, 75.437 s gives 1, 15 and 43.7, shown as "01", "15", "44".
			var milliseconds = (totalTime - (60 * minutes + seconds)) *100;
			minutesText.text = minutes.ToString("00");
			secondsText.text = seconds.ToString("00");
			millisecondsText.text = milliseconds.ToString("00");
		}
	}

	void Timer(){
		canCount = true;
	}

	void SaveTime(){
		canCount = false;
		Lumos.Event("Time To Completed Level", totalTime);

		if(bestTime == 0)
		{
			// Rounded to hundredths before saving, so 75.437 becomes 75.44.
			totalTime = Mathf.Round (totalTime * 100f) / 100;
			PlayerPrefs.SetFloat(levelNameTime,totalTime);
		}
		else if(totalTime < bestTime)
		{
			totalTime = Mathf.Round (totalTime * 100f) / 100;
			PlayerPrefs.SetFloat(levelNameTime,totalTime);
		}

		// The flag is set once, only if the icon is still active at the finish, and is never
		// cleared here.
		if(PlayerPrefs.GetInt(Application.loadedLevelName +" Finished With Disc")!=1)
		{
			if(discIcon.active == true)
			{
				PlayerPrefs.SetInt(Application.loadedLevelName +" Finished With Disc",1);
			}
		}
	}
}
