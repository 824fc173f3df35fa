// Plain stand-in for the Unity engine's player loop, not the engine: the running scene, frames at
// a fixed 50 a second, the messages to scripts, coroutines, Instantiate and Destroy, time, touch
// input, the screen size, saved prefs and scene loads. The start (example/) plays the player's
// part through Engine: it resets the engine, builds each scene, sets the touches and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The player loop. Each frame: Start for new scripts, FixedUpdate and the physics step, Update,
	/// the coroutines, LateUpdate, then the objects due to go, then a scene load, which wakes the
	/// new scene's scripts (Awake and OnEnable) once the start has built and wired it.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		/// <summary>
		/// Builds the named scene once the old one is gone; set by the start.
		/// </summary>
		public static Action<string> LoadScene;

		/// <summary>
		/// Layer names: Unity's built-in ones, and the game's own that the start adds.
		/// </summary>
		public static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
		internal static string pendingLevel;
		static int frame;

		/// <summary>
		/// A running coroutine and when it goes on.
		/// </summary>
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float time;
		}

		/// <summary>
		/// A fresh engine: no scene, the clocks at 0, timeScale 1, no touches, and the saved prefs
		/// read from prefsFile (kept in memory alone when it is null).
		/// </summary>
		public static void Reset(string prefsFile)
		{
			Unload();
			pendingLevel = null;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.touches = new Touch[0];
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			layers.Clear();
			layers["Default"] = 0;
			layers["TransparentFX"] = 1;
			layers["Ignore Raycast"] = 2;
			layers["Water"] = 4;
			layers["UI"] = 5;
			PlayerPrefs.Load(prefsFile);
		}

		/// <summary>
		/// An object outside the scene for Instantiate to copy: never found and never updated.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			Remove(go);
			return go;
		}

		/// <summary>
		/// Runs one frame.
		/// </summary>
		public static void Step()
		{
			frame++;
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts())
			{
				if (!script.started && script.gameObject.activeSelf && !script.destroyed)
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			if (Time.deltaTime > 0)
			{
				Each("FixedUpdate");
				Physics.Step(Time.deltaTime, contacts);
			}
			Each("Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeSelf)
					routines.Remove(routine);
				else if (frame >= routine.frame && Time.time >= routine.time && !Advance(routine))
					routines.Remove(routine);
			}
			Each("LateUpdate");
			foreach (KeyValuePair<Object, float> due in doomed.Where(d => d.Value <= Time.time).ToArray())
			{
				doomed.Remove(due);
				Kill(due.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Unload();
				Application.loadedLevelName = level;
				LoadScene(level);
				foreach (MonoBehaviour script in Scripts())
					Wake(script);
			}
		}

		internal static void Add(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		internal static void Remove(GameObject go)
		{
			go.inScene = false;
			scene.Remove(go);
		}

		internal static IEnumerable<BoxCollider> Colliders()
		{
			return scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<BoxCollider>());
		}

		/// <summary>
		/// Sends a message to the scripts of an object.
		/// </summary>
		internal static void Send(GameObject go, string message, object argument)
		{
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
				Call(script, message, argument);
		}

		static void Disable(GameObject go)
		{
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().Where(s => s.awoken).ToArray())
				Call(script, "OnDisable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value)
				return;
			go.activeSelf = value;
			if (!go.inScene)
				return;
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (value && !script.awoken)
					Wake(script);
				else if (script.awoken)
					Call(script, value ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Copies the object of original with its components and children into the scene, pointing
		/// the copy's references to parts of the original at the copy's own parts, and wakes it.
		/// Gives back the copy's counterpart of original.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Component part = original as Component;
			GameObject copy = Copy(ReferenceEquals(part, null) ? (GameObject)original : part.gameObject, null, map);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			foreach (GameObject go in map.Values.OfType<GameObject>().Where(go => go.activeSelf))
			{
				foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>())
					Wake(script);
			}
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			if (parent != null)
				go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.rotation = source.transform.rotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component component in source.components.Skip(1))
			{
				Component clone = (Component)Activator.CreateInstance(component.GetType());
				clone.gameObject = go;
				clone.name = go.name;
				go.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(source);
					Object reference = value as Object;
					Array array = value as Array;
					Object mapped;
					if (!ReferenceEquals(reference, null) && map.TryGetValue(reference, out mapped))
						value = mapped;
					else if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						array = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
						{
							reference = (Object)array.GetValue(i);
							if (!ReferenceEquals(reference, null) && map.TryGetValue(reference, out mapped))
								array.SetValue(mapped, i);
						}
						value = array;
					}
					field.SetValue(target, value);
				}
			}
		}

		/// <summary>
		/// Removes an object, with its children, or a component, from the scene.
		/// </summary>
		static void Kill(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null))
			{
				Component component = (Component)obj;
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				Kill(child.gameObject);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			if (go.inScene && go.activeSelf)
				Disable(go);
			Remove(go);
			go.destroyed = true;
			foreach (Component component in go.components)
				component.destroyed = true;
		}

		/// <summary>
		/// Ends the running scene: its scripts get OnDisable, and all its objects are gone.
		/// </summary>
		static void Unload()
		{
			foreach (GameObject go in scene.ToArray())
			{
				if (go.activeSelf)
					Disable(go);
			}
			foreach (GameObject go in scene)
			{
				go.destroyed = true;
				foreach (Component component in go.components)
					component.destroyed = true;
			}
			scene.Clear();
			routines.Clear();
			doomed.Clear();
			contacts.Clear();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine();
			routine.owner = owner;
			routine.body = body;
			if (Advance(routine))
				routines.Add(routine);
		}

		/// <summary>
		/// Runs a coroutine to its next yield; false when it has ended.
		/// </summary>
		static bool Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
				return false;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame + 1;
			routine.time = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		static MonoBehaviour[] Scripts()
		{
			return scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.started && script.gameObject.activeSelf && !script.destroyed)
					Call(script, message);
			}
		}

		static void Wake(MonoBehaviour script)
		{
			script.awoken = true;
			Call(script, "Awake");
			Call(script, "OnEnable");
		}

		static void Call(MonoBehaviour script, string message, params object[] arguments)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
		}
	}

	/// <summary>
	/// Game time, which timeScale slows or stops, and real time.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	/// <summary>
	/// Where a finger is in its touch.
	/// </summary>
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	/// <summary>
	/// One finger on the screen in this frame.
	/// </summary>
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// The touch screen, set by the start each frame. The start's device has no mouse.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}
	}

	/// <summary>
	/// The screen size in pixels, set by the start.
	/// </summary>
	public static class Screen
	{
		public static int width;
		public static int height;
	}

	/// <summary>
	/// Whether and how the network can be reached.
	/// </summary>
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	/// <summary>
	/// Scene loads and the network state.
	/// </summary>
	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Switches to the named scene at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}
	}

	/// <summary>
	/// Saved ints and floats; a missing key reads 0. Kept in a text file of "key type value" lines
	/// when the engine was given one.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
			Save();
		}

		public static int GetInt(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetFloat(string key, float value)
		{
			prefs[key] = value;
			Save();
		}

		public static float GetFloat(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is float ? (float)value : 0;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			prefs.Remove(key);
			Save();
		}

		internal static void Load(string path)
		{
			file = path;
			prefs.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 3)
					continue;
				if (parts[1] == "int")
					prefs[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else
					prefs[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
		}

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, prefs.Select(p => p.Key + (p.Value is int ? " int " : " float ") + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>
	/// Draws nothing.
	/// </summary>
	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
