using UnityEngine;

[System.Serializable]
public class SetTargetFrameRate : MonoBehaviour
{
	public int frameRate;

    ///<Summary>
    ///This script was orginalyl for pc but included when exporting for iPad
    ///</Summary>
    public virtual void Start()
    {
		// vSync must be off or targetFrameRate is ignored.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = frameRate;
    }

    public virtual void Update()
    {

    }
}
