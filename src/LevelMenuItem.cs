/*
 * Menu entry for one level. It reads that level's saved best time and disc-finish flag from
 * PlayerPrefs keys built from levelName, shows the lock thumbnail while locked, and forwards Move
 * to its PlayMaker FSM as the "Move" event.
 */
using UnityEngine;

[System.Serializable]
public class LevelMenuItem : MonoBehaviour
{
	public PlayMakerFSM fsmComponent;
	public float scale;
	public bool locked = true;
	public string levelName;
	public float bestTime;
	public bool finishedWithDisc;
	public GameObject levelLockedTumbnail;
	
	void Start ()
	{
		fsmComponent = (PlayMakerFSM)gameObject.GetComponent("PlayMakerFSM");
		// A missing key gives a best time of 0.
		bestTime = PlayerPrefs.GetFloat(levelName + " Best Time");
		if(PlayerPrefs.GetInt(levelName + " Finished With Disc") == 1)
			finishedWithDisc = true;
	}
	
	void Update ()
	{
		// Set every frame from locked, so Unlock hides the thumbnail on the next frame.
		if(locked)
			levelLockedTumbnail.active = true;
		else
			levelLockedTumbnail.active = false;
	}
	
	public virtual void Move ()
	{
		fsmComponent.Fsm.Event("Move");
	}
	
	public virtual void Unlock ()
	{
		locked = false;
	}
}
