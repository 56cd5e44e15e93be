/*
 * Loads the LevelSelect scene when the mouse is pressed over this object's collider.
 */
using UnityEngine;

[System.Serializable]
public class PauseMenu : MonoBehaviour
{

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void OnMouseDown()
    {
        Application.LoadLevel("LevelSelect");
    }
}
