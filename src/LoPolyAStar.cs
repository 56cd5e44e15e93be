using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A* over a few hand-placed nodes: the child transforms of this object. Two points are linked when
/// nothing tagged "Solid" lies on the straight line between them.
/// </summary>
[System.Serializable]
public class LoPolyAStar : MonoBehaviour
{
	Node[] nodes;
	
	void Start ()
	{
		List<Node> found = new List<Node>();
		foreach(Transform child in transform)
		{
			Node node = new Node();
			node.id = found.Count;
			node.position = child.position;
			found.Add(node);
		}
		nodes = found.ToArray();
		
		for(int i = 0; i < nodes.Length; i++)
		{
			for(int j = i + 1; j < nodes.Length; j++)
			{
				if(CanSee(nodes[i].position, nodes[j].position))
				{
					nodes[i].childList.Add(nodes[j]);
					nodes[j].childList.Add(nodes[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// The points from start to end, start first and end last; empty when no way leads to end.
	/// </summary>
	public UnityScript.Lang.Array FindPath (Vector3 start, Vector3 end)
	{
		Node startNode = new Node();
		startNode.id = -1;
		startNode.position = start;
		Node endNode = new Node();
		endNode.id = -2;
		endNode.position = end;
		
		// start and end are linked for this search only, so the nodes' own lists stay as built.
		bool[] seesEnd = new bool[nodes.Length];
		for(int i = 0; i < nodes.Length; i++)
		{
			nodes[i].parent = null;
			nodes[i].gCost = Mathf.Infinity;
			seesEnd[i] = CanSee(nodes[i].position, end);
			if(CanSee(start, nodes[i].position))
				startNode.childList.Add(nodes[i]);
		}
		if(CanSee(start, end))
			startNode.childList.Add(endNode);
		
		endNode.gCost = Mathf.Infinity;
		startNode.gCost = 0;
		startNode.hCost = Vector3.Distance(start, end);
		startNode.fCost = startNode.hCost;
		List<Node> open = new List<Node>();
		open.Add(startNode);
		List<Node> closed = new List<Node>();
		
		while(open.Count > 0)
		{
			Node current = open[0];
			foreach(Node node in open)
			{
				if(node.fCost < current.fCost)
					current = node;
			}
			
			if(current == endNode)
				break;
			
			open.Remove(current);
			closed.Add(current);
			
			List<Node> neighbours = new List<Node>();
			for(int i = 0; i < current.childList.length; i++)
				neighbours.Add((Node)current.childList[i]);
			if(current.id >= 0 && seesEnd[current.id])
				neighbours.Add(endNode);
			
			foreach(Node next in neighbours)
			{
				float gCost = current.gCost + Vector3.Distance(current.position, next.position);
				if(closed.Contains(next) || gCost >= next.gCost)
					continue;
				
				next.parent = current;
				next.gCost = gCost;
				next.hCost = Vector3.Distance(next.position, end);
				next.fCost = next.gCost + next.hCost;
				if(!open.Contains(next))
					open.Add(next);
			}
		}
		
		UnityScript.Lang.Array path = new UnityScript.Lang.Array();
		if(endNode.parent == null)
			return path;
		
		List<Vector3> points = new List<Vector3>();
		for(Node step = endNode; step != null; step = step.parent)
			points.Insert(0, step.position);
		foreach(Vector3 point in points)
			path.Add(point);
		return path;
	}
	
	/// <summary>
	/// Casts again past each hit that is not "Solid", so only a Solid object blocks the line.
	/// </summary>
	bool CanSee (Vector3 from, Vector3 to)
	{
		Vector3 direction = (to - from).normalized;
		float distance = Vector3.Distance(from, to);
		RaycastHit hit;
		
		while(Physics.Raycast(from, direction, out hit, distance, ~0))
		{
			if(hit.transform.tag == "Solid")
				return false;
			
			from = hit.point + direction * 0.01f;
			distance -= hit.distance + 0.01f;
		}
		return true;
	}
}
