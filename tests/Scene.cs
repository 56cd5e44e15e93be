using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and builds its scene of boxes with these.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Engine.Reset();
	}
	
	protected static GameObject Box (string name, float x, float y, float width, float height, string tag = "Untagged")
	{
		return ExampleLevel.Box(name, new Vector3(x, y, 0), new Vector3(width, height, 1), tag);
	}
	
	/// <summary>
	/// A Player-tagged CharacterController, half a unit wide and one high, that counts its resets.
	/// </summary>
	protected static GameObject Player (float x, float y)
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(x, y, 0);
		CharacterController controller = player.AddComponent<CharacterController>();
		controller.radius = 0.25f;
		controller.height = 1;
		player.AddComponent<ResetCounter>();
		return player;
	}
	
	/// <summary>
	/// The Astar-tagged path finder with a node at each point.
	/// </summary>
	protected static LoPolyAStar Astar (params Vector3[] nodes)
	{
		GameObject astar = new GameObject("Astar");
		astar.tag = "Astar";
		foreach(Vector3 node in nodes)
			ExampleLevel.Child(astar, "Node", node);
		return astar.AddComponent<LoPolyAStar>();
	}
	
	protected static Camera MainCamera ()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		return camera.AddComponent<Camera>();
	}
	
	/// <summary>
	/// The screen point over a world point, for the 800 by 600 screen and a camera at the origin.
	/// </summary>
	protected static Vector3 ScreenAt (float x, float y)
	{
		return new Vector3(400 + x * 60, 300 + y * 60, 0);
	}
	
	protected static void Press (string key)
	{
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
	}
	
	/// <summary>
	/// A press and its release, a frame each, so that the next click is a new press.
	/// </summary>
	protected static void Click (int button)
	{
		Input.SetMouseButton(button, true);
		Engine.Frame();
		Input.SetMouseButton(button, false);
		Engine.Frame();
	}
	
	protected static string Logged (Action play)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			play();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}

/// <summary>
/// Stands for the player's own Reset, so a test can count what the hazards send.
/// </summary>
public class ResetCounter : MonoBehaviour
{
	public int resets;
	
	void Reset ()
	{
		resets++;
	}
}
