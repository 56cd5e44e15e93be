/*
 * Erases every saved PlayerPrefs key and value once, when the component starts.
 */
using UnityEngine;

[System.Serializable]
public class DeletePlayerPrefs : MonoBehaviour 
{
  public  DeletePlayerPrefs() 
  {
  }

  public virtual void Start()
  {
    PlayerPrefs.DeleteAll();
  }

  public virtual void Update()
  {
  }

  public virtual void Main()
  {
  }

}
