/*
 * Shows a numbered frame of a tk2d sprite sheet and runs in edit mode as well. Each frame it
 * builds the name spriteSheetName/tileNumber and looks up its ID. Only a positive ID is applied.
 * If no such sprite exists, tileNumber is reset to 0.
 */
using UnityEngine;

using Boo.Lang.Runtime;

[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class NumberedSpriteStates : MonoBehaviour 
{
  public string spriteSheetName;
  public int tileNumber;
  public tk2dSprite sprite;
  public int spriteID;
  public string spriteName;
  public  NumberedSpriteStates() 
  {
  }

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
    // Example: spriteSheetName tiles and tileNumber 3 give the name tiles/3.
    spriteName = RuntimeServices.op_Addition(RuntimeServices.op_Addition(spriteSheetName, "/"), tileNumber.ToString());
    // An ID of 0 or less counts as missing. tileNumber falls back to 0, and the previous spriteID
    // is kept for this frame.
    if (sprite.GetSpriteIdByName(spriteName) <= 0)
    {
      tileNumber = 0;
    }
    else
    {
      spriteID = sprite.GetSpriteIdByName(spriteName);
    }
    sprite.spriteId = spriteID;
  }

  public virtual void Main()
  {
  }

}
