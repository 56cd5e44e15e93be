/*
 * Each frame, pressing Return loads the scene at the next build index after the current one.
 */
using System;

[Serializable]
public class SkipCutscene : UnityEngine.MonoBehaviour
{
	public virtual  void  Start() 
	{
	}
	
	public virtual  void  Update() 
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return))
		{
			UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel + 1);
		}
	}
	
	public virtual  void  Main() 
	{
	}
}
