/*
 * Both Start and Update are empty, so this component has no effect.
 */
using UnityEngine;

[System.Serializable]
public class Save2DLightMesh : MonoBehaviour
{

    public virtual void Start()
    {
	
    }

    public virtual void Update()
    {
	
    }
}
