// Stand-in for the engine's player loop, and its host side: the scene, the levels, the frame
// order, messages, coroutines, Instantiate's copy and the deferred Destroy. The host builds a scene
// with new GameObject and AddComponent, or registers levels, and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static int? pendingLevel;
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static double time;
		static int frameCount;

		/// <summary>
		/// Empties the scene, the levels, time, input, saved data and every setting.
		/// </summary>
		public static void Reset()
		{
			scene.Clear();
			levels.Clear();
			pendingLevel = null;
			toDestroy.Clear();
			routines.Clear();
			time = 0;
			frameCount = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.requested.Clear();
			Input.held.Clear();
			Input.before.Clear();
			Input.axes.Clear();
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.DeleteAll();
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.targetFrameRate = -1;
			QualitySettings.names = new string[0];
			QualitySettings.SetQualityLevel(0, true);
			QualitySettings.vSyncCount = 1;
			Screen.width = 800;
			Screen.height = 600;
			Screen.showCursor = true;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Physics.contacts.Clear();
			Lumos.events.Clear();
			Random.source = new System.Random(0);
		}

		public static void AddLevel(string name, Action build)
		{
			levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>
		/// Takes the object and its children out of the scene, to serve as an original for
		/// Instantiate.
		/// </summary>
		public static void Prefab(GameObject go)
		{
			foreach (GameObject part in Tree(go))
			{
				part.inScene = false;
				scene.Remove(part);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			Input.NextFrame();
			// Each frame here is exactly 0.02 s times timeScale, with one FixedUpdate and one
			// physics step, or none at a timeScale of 0; in Unity deltaTime is the real frame time
			// and FixedUpdate may run several times or not at all in a frame.
			double frameTime = 0.02 * Time.timeScale;
			time += frameTime;
			frameCount++;
			Time.deltaTime = (float)frameTime;
			AwakeAndStart();
			if (Time.timeScale > 0)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step();
				Time.deltaTime = (float)frameTime;
			}
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
				hit.collider.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			Each("Update");
			RunCoroutines();
			DestroyPending();
			LoadPending();
		}

		internal static IEnumerable<GameObject> Live()
		{
			return scene.Where(g => !g.destroyed && g.active).ToList();
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> tree = new List<GameObject> { root };
			foreach (Transform child in root.transform.children)
				tree.AddRange(Tree(child.gameObject));
			return tree;
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void AwakeAndStart()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
				{
					AwakeNow(behaviour);
					any = true;
				}
				foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && b.enabled))
				{
					behaviour.started = true;
					Call(behaviour, "Start", new object[0]);
					any = true;
				}
			}
		}

		static void AwakeNow(MonoBehaviour behaviour)
		{
			behaviour.awoken = true;
			Call(behaviour, "Awake", new object[0]);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.active)
					Call(behaviour, message, new object[0]);
		}

		internal static void Send(IEnumerable<GameObject> targets, string method, object[] args, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
					received |= Call(behaviour, method, args);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// Calls a script's method by name, with no parameter or the one given; a method that
		/// returns IEnumerator is started as a coroutine. A script's exception is printed and the
		/// frame goes on.
		/// </summary>
		static bool Call(MonoBehaviour behaviour, string method, object[] args)
		{
			MethodInfo found;
			(Type, string, int) key = (behaviour.GetType(), method, args.Length);
			if (!methods.TryGetValue(key, out found))
			{
				for (Type type = key.Item1; found == null && type.Assembly != typeof(Engine).Assembly; type = type.BaseType)
					found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == method && m.GetParameters().Length <= args.Length)
						.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
				methods[key] = found;
			}
			if (found == null)
				return false;
			try
			{
				object result = found.Invoke(behaviour, found.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator)
					StartCoroutine(behaviour, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return true;
		}

		static void Report(Exception e)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Advance(new Routine { owner = owner, body = body });
		}

		static void Advance(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Report(e);
				return;
			}
			// Only WaitForSeconds delays a coroutine here; any other yielded value, such as a
			// nested IEnumerator or WaitForFixedUpdate, resumes it on the next frame, unlike
			// Unity, which waits for the nested coroutine to finish or for the fixed step.
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = wait == null ? 0 : time + wait.seconds - 1e-6;
			routine.frame = frameCount;
			routines.Add(routine);
		}

		static void RunCoroutines()
		{
			foreach (Routine routine in routines.ToList())
			{
				// A coroutine here stops only when its script or object is destroyed; Unity also
				// stops it when the object is deactivated.
				if (routine.owner.destroyed || routine.owner.gameObject.destroyed)
					routines.Remove(routine);
				else if (routine.frame != frameCount && time >= routine.resumeAt)
				{
					routines.Remove(routine);
					Advance(routine);
				}
			}
		}

		internal static Type ScriptType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
		}

		/// <summary>
		/// Instantiate: copies the original's object with its children and components; references
		/// into the copied hierarchy point at the copies, arrays and lists are copied.
		/// </summary>
		internal static Object Copy(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, copies);
			foreach (KeyValuePair<object, object> pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform))
					for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
						foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
			root.name = source.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (GameObject go in Tree(root).Where(g => g.active))
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
				{
					behaviour.awoken = behaviour.started = false;
					AwakeNow(behaviour);
				}
			return (Object)copies[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				Component twin = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.Attach(twin);
				copies[component] = twin;
			}
			foreach (Transform child in source.transform.children)
			{
				Transform childCopy = CopyTree(child.gameObject, copies).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> copies)
		{
			object copy;
			if (value == null)
				return null;
			if (copies.TryGetValue(value, out copy))
				return copy;
			if (value is System.Array)
			{
				System.Array array = (System.Array)((System.Array)value).Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Remap(array.GetValue(i), copies), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					list.Add(Remap(item, copies));
				return list;
			}
			return value;
		}

		internal static void DestroyLater(Object obj)
		{
			if (obj != null)
				toDestroy.Add(obj);
		}

		static void DestroyPending()
		{
			foreach (Object obj in toDestroy.ToList())
			{
				if (obj is GameObject)
				{
					GameObject go = (GameObject)obj;
					if (go.transform.parentTransform != null)
						go.transform.parentTransform.children.Remove(go.transform);
					go.transform.parentTransform = null;
					Tree(go).ForEach(Remove);
				}
				else if (obj is Component)
				{
					((Component)obj).gameObject.components.Remove((Component)obj);
					obj.destroyed = true;
				}
			}
			toDestroy.Clear();
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			go.inScene = false;
			scene.Remove(go);
			foreach (Component component in go.components)
				component.destroyed = true;
		}

		/// <summary>
		/// Destroys every scene object that is not kept through loads, then runs the host's builder
		/// for the level.
		/// </summary>
		static void LoadPending()
		{
			if (pendingLevel == null)
				return;
			int index = pendingLevel.Value;
			pendingLevel = null;
			foreach (GameObject go in scene.ToList())
			{
				Transform root = go.transform;
				while (root.parentTransform != null)
					root = root.parentTransform;
				if (!root.gameObject.keptOnLoad)
					Remove(go);
			}
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].Key;
			levels[index].Value();
		}
	}
}
