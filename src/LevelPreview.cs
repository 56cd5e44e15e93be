/*
 * Forces the animated sprite to show frameNumber every frame, holding it on that frame.
 */
using UnityEngine;

[System.Serializable]
public class LevelPreview : MonoBehaviour
{
	public int frameNumber;
	public tk2dAnimatedSprite sprite;
	
	public void Start ()
	{

	}
	
	public void Update ()
	{
		sprite.SetFrame(frameNumber);
	}
}
