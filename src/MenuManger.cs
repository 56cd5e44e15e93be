/*
 * Each frame, shows one of three menu screens based on the state string and hides the other two.
 * Any other state value leaves the screens as they were.
 */
using UnityEngine;

[System.Serializable]
public class MenuManger : MonoBehaviour
{
	public GameObject mainMenu;
	public GameObject levelSelect;
	public GameObject characterSelect;
	
	public string state = "MainMenu";
	
	public void Start ()
	{

	}
	
	public void Update ()
	{
		if (state == "MainMenu")
		{
			mainMenu.active = true;
			levelSelect.active = false;
			characterSelect.active = false;
		}
		else if (state == "LevelSelect")
		{
			mainMenu.active = false;
			levelSelect.active = true;
			characterSelect.active = false;
		}
		else if (state == "CharacteSelect")
		{
			mainMenu.active = false;
			levelSelect.active = false;
			characterSelect.active = true;
		}
	}
}
