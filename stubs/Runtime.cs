// Stand-in for the engine's time, input, saved settings, level loading, screen, camera and the
// components that only keep state for the host to read (TextMesh, LineRenderer, AudioSource,
// Renderer): only what src/ calls, plus the host's input setters.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }

		/// <summary>
		/// Fixed at 0.02 and read-only here; Unity's default is also 0.02, but there it can be set.
		/// </summary>
		public static float fixedDeltaTime
		{
			get { return 0.02f; }
		}
	}

	public enum KeyCode
	{
		Return
	}

	/// <summary>
	/// The host sets what is held; each frame's edges compare it with the frame before.
	/// </summary>
	public static class Input
	{
		internal static HashSet<string> requested = new HashSet<string>();
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> before = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		internal static void NextFrame()
		{
			before = held;
			held = new HashSet<string>(requested);
		}

		static void Set(string name, bool down)
		{
			if (down)
				requested.Add(name);
			else
				requested.Remove(name);
		}

		static bool Down(string name) { return held.Contains(name) && !before.Contains(name); }
		static bool Up(string name) { return !held.Contains(name) && before.Contains(name); }

		public static void SetKey(string name, bool down) { Set("key " + name, down); }
		public static void SetButton(string name, bool down) { Set("button " + name, down); }
		public static void SetMouseButton(int button, bool down) { Set("mouse " + button, down); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetKey(string name) { return held.Contains("key " + name); }
		public static bool GetKeyDown(string name) { return Down("key " + name); }
		public static bool GetKeyUp(string name) { return Up("key " + name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
		public static bool GetButton(string name) { return held.Contains("button " + name); }
		public static bool GetButtonDown(string name) { return Down("button " + name); }
		public static bool GetButtonUp(string name) { return Up("button " + name); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return Down("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return Up("mouse " + button); }

		/// <summary>
		/// An axis the host never set gives 0 here, whereas Unity throws for an axis name that is
		/// not set up in its input manager.
		/// </summary>
		public static float GetAxisRaw(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0;
		}
	}

	/// <summary>
	/// Kept in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T missing)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : missing;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static int levelCount
		{
			get { return Engine.levels.Count; }
		}

		/// <summary>
		/// Takes effect at the end of the frame; an index outside the build order only logs.
		/// </summary>
		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.levels.Count)
				Engine.pendingLevel = index;
			else
				Debug.Log("Level " + index + " is not in the build order.");
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Engine.levels.FindIndex(level => level.Key == name));
		}
	}

	public static class QualitySettings
	{
		public static string[] names;
		public static int vSyncCount;
		static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
		}

		/// <summary>
		/// The host's reading of the level last set.
		/// </summary>
		public static int GetQualityLevel()
		{
			return level;
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
		public static bool showCursor;
	}

	/// <summary>
	/// Orthographic: the screen maps linearly onto the view around the camera's x and y.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled)
						return camera;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(position), transform.forward);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float pitch = 1;
		public bool isPlaying;

		/// <summary>
		/// Once set, isPlaying stays true, since nothing here clears it; in Unity it turns false
		/// when the clip ends or Stop is called.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}
	}
}
