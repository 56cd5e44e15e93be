// Stand-in for the plug-ins that the engine loads: the 2D sprite toolkit (tk2d*), the PlayMaker state
// machines, the Lumos analytics service and the UnityScript and Boo runtimes. They keep and record
// what the scripts set, for the host to read; nothing is drawn or sent.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
	public string[] clipNames = new string[0];

	public int GetClipIdByName(string name)
	{
		return System.Array.IndexOf(clipNames, name);
	}
}

public class tk2dSprite : MonoBehaviour
{
	public string[] spriteNames = new string[0];
	public int spriteId;
	public Color color = new Color(1, 1, 1, 1);

	public int GetSpriteIdByName(string name)
	{
		return System.Array.IndexOf(spriteNames, name);
	}
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public tk2dSpriteAnimation anim;
	public int clipId = -1;
	public bool Playing;
	public bool Paused;
	public int frame;

	public void Play(string name)
	{
		clipId = anim.GetClipIdByName(name);
		Playing = true;
		Paused = false;
		frame = 0;
	}

	public void Stop()
	{
		Playing = false;
	}

	public void Pause()
	{
		Paused = true;
	}

	public void SetFrame(int frame)
	{
		this.frame = frame;
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	public List<string> events = new List<string>();

	/// <summary>
	/// Each read makes a new Fsm over this component, and its Event appends to the same events list
	/// as SendEvent, so the host sees both calls alike; in PlayMaker the events drive state
	/// transitions instead of being kept.
	/// </summary>
	public Fsm Fsm
	{
		get { return new Fsm(this); }
	}

	public void SendEvent(string eventName)
	{
		events.Add(eventName);
	}
}

public class Fsm
{
	readonly PlayMakerFSM owner;

	internal Fsm(PlayMakerFSM owner)
	{
		this.owner = owner;
	}

	public void Event(string eventName)
	{
		owner.events.Add(eventName);
	}
}

public static class Lumos
{
	public static readonly List<(string name, float? value)> events = new List<(string name, float? value)>();

	public static void Event(string name)
	{
		events.Add((name, null));
	}

	public static void Event(string name, float value)
	{
		events.Add((name, value));
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length
		{
			get { return items.Count; }
		}

		public object this[int index]
		{
			get { return items[index]; }
		}

		public void Add(object value)
		{
			items.Add(value);
		}

		public System.Array ToBuiltin(System.Type type)
		{
			System.Array builtin = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
				builtin.SetValue(items[i], i);
			return builtin;
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
