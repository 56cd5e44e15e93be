/*
 * Plain data record for one graph node: its costs, id, position, parent link and child list.
 */
using UnityEngine;

[System.Serializable]
public class Node
{
	public float fCost;
	public float gCost;
	public float hCost;
	
	public int id;
	
	public Vector3 position;
	
	public Node parent;
	public UnityScript.Lang.Array childList = new UnityScript.Lang.Array();
}
