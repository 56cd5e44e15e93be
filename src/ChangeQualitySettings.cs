/*
 * Switches the project quality level from the number keys 1, 2 and 3, and keeps the level's names
 * for inspection.
 */
using UnityEngine;

[System.Serializable]
public class ChangeQualitySettings : MonoBehaviour 
{
  public string[] qualitySettingNames;
  public int qualitySettingNumber;
  public  ChangeQualitySettings() 
  {
  }

  public virtual void Start()
  {
    // The names come from the project's quality settings. Their order matches the indices used
    // below.
    qualitySettingNames = QualitySettings.names;
  }

  public virtual void Update()
  {
    if (Input.GetKeyDown("1"))
    {
      qualitySettingNumber = 0;
      // Passing true also applies the changes that are costly to switch, such as anti-aliasing.
      // The call requires index 0, 1 and 2 to exist.
      QualitySettings.SetQualityLevel(qualitySettingNumber, true);
    }
    if (Input.GetKeyDown("2"))
    {
      qualitySettingNumber = 1;
      QualitySettings.SetQualityLevel(qualitySettingNumber, true);
    }
    if (Input.GetKeyDown("3"))
    {
      qualitySettingNumber = 2;
      QualitySettings.SetQualityLevel(qualitySettingNumber, true);
    }
  }

  public virtual void Main()
  {
  }

}
