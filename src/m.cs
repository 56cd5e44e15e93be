using UnityEngine;

[System.Serializable]
public class m : MonoBehaviour
{
	public Transform sourceA;
	public Transform sourceB;
	public LineRenderer lineRender;
	
	// Use this for initialization
	void Start ()
	{
		lineRender = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Both endpoints follow sourceA and sourceB every frame; the LineRenderer needs at least
		// two positions.
		lineRender.SetPosition(0, sourceA.position);
		lineRender.SetPosition(1, sourceB.position);
	}
}
