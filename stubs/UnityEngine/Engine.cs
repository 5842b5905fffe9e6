// Stand-in for Unity's player loop and services (UnityEngine): Engine is the host's side (load the
// scene, run frames, press keys), beside plain Time, Input, PlayerPrefs, Debug, Application,
// Random and Resources. Not Unity itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public object Wait;
			public double ResumeAt;
			public int Frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();
		internal static bool loaded;
		internal static double time;

		public static bool QuitRequested { get; internal set; }

		/// <summary>The file PlayerPrefs are kept in between runs; with none, they stay in memory.</summary>
		public static string PrefsFile
		{
			get { return PlayerPrefs.file; }
			set { PlayerPrefs.Load(value); }
		}

		/// <summary>Wakes every active component made so far, in the order they were made.</summary>
		public static void LoadScene()
		{
			loaded = true;
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) WakeObject(go);
		}

		/// <summary>One frame of 1/60 s real time.</summary>
		public static void RunFrame()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += 1f / 60f;
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			foreach (Behaviour b in Live())
				if (!b.started) { b.started = true; Send(b, "Start"); }
			// FixedUpdate runs exactly once per frame here; Unity calls it zero or more times per
			// frame on its own fixed timestep.
			Broadcast("FixedUpdate");
			// Rigidbodies only drift by velocity, with no gravity, collisions or rotation, unlike
			// Unity's physics step.
			foreach (Component c in components.ToArray())
				if (c is Rigidbody body && !c.destroyed && c.gameObject.activeInHierarchy)
					body.transform.position += body.velocity * Time.deltaTime;
			Broadcast("Update");
			ResumeRoutines(false);
			Broadcast("LateUpdate");
			ResumeRoutines(true);
			foreach (Object obj in pendingDestroy.ToArray()) DestroyNow(obj);
			pendingDestroy.Clear();
			keys.Clear();
		}

		public static void PressKey(KeyCode key) { keys.Add(key); }

		/// <summary>Empties the scene, prefs, time and keys.</summary>
		public static void Reset()
		{
			objects.Clear();
			components.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			keys.Clear();
			PlayerPrefs.Load(null);
			loaded = QuitRequested = false;
			time = 0;
			Time.timeScale = 1f;
			Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Random.generator = new System.Random(0);
		}

		static IEnumerable<Behaviour> Live()
		{
			return components.ToArray().OfType<Behaviour>().Where(b => !b.destroyed && b.awoken && b.isActiveAndEnabled);
		}

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Live())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, message);
		}

		internal static void Send(Component c, string message)
		{
			var key = (c.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				for (System.Type t = c.GetType(); t != null && method == null; t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null) return;
			try
			{
				if (method.Invoke(c, null) is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}

		static void WakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Wake(c);
		}

		internal static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			WakeObject(go);
			foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { Owner = owner, Body = body };
			if (Step(routine)) routines.Add(routine);
		}

		// Runs the routine to its next yield and records what it waits for.
		static bool Step(Routine routine)
		{
			if (!routine.Body.MoveNext()) return false;
			routine.Wait = routine.Body.Current;
			routine.Frame = Time.frameCount;
			if (routine.Wait is WaitForSeconds wait) routine.ResumeAt = time + wait.seconds;
			return true;
		}

		static void ResumeRoutines(bool endOfFrame)
		{
			foreach (Routine routine in routines.ToArray())
			{
				if (!routines.Contains(routine)) continue;
				if (routine.Owner == null || !routine.Owner.gameObject.activeInHierarchy) { routines.Remove(routine); continue; }
				bool due = endOfFrame
					? routine.Wait is WaitForEndOfFrame
					: !(routine.Wait is WaitForEndOfFrame) && routine.Frame < Time.frameCount && (!(routine.Wait is WaitForSeconds) || time >= routine.ResumeAt - 1e-6);
				if (due && !Step(routine)) routines.Remove(routine);
			}
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// The clone keeps the source's name, where Unity's Instantiate appends "(Clone)".
			var clone = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			if (parent != null) clone.transform.SetParentRaw(parent);
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = clone.Attach((Component)System.Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.children) Clone(child.gameObject, clone.transform, map);
			return clone;
		}

		// Copies the inspector state; references into the original point at the clone's parts.
		internal static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private non-serialized ones included, where Unity's
			// Instantiate copies only serialized fields.
			for (System.Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(target, Remap(f.GetValue(source), map));
			if (source is Behaviour b) ((Behaviour)target).isEnabled = b.isEnabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is System.Array array)
			{
				var copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)System.Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
				foreach (Component c in go.components) { c.destroyed = true; components.Remove(c); }
				objects.Remove(go);
				go.destroyed = true;
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				components.Remove(c);
				c.destroyed = true;
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
		public static float maximumDeltaTime { get { return 1f / 3f; } }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		/// <summary>
		/// Keys are cleared after each frame, so GetKey is true only in the frame of the press,
		/// like GetKeyDown; in Unity GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		internal static string file;
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out int v) ? v : defaultValue; }
		/// <summary>
		/// Each write rewrites the file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
		public static void DeleteAll() { prefs.Clear(); Save(); }

		internal static void Load(string path)
		{
			file = path;
			prefs.Clear();
			if (path == null || !System.IO.File.Exists(path)) return;
			foreach (string line in System.IO.File.ReadAllLines(path))
			{
				int space = line.LastIndexOf(' ');
				if (space > 0) prefs[line.Substring(0, space)] = int.Parse(line.Substring(space + 1));
			}
		}

		static void Save()
		{
			if (file != null) System.IO.File.WriteAllLines(file, prefs.Select(p => p.Key + " " + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		/// <summary>
		/// Always Android, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, and again on Engine.Reset, so runs repeat; Unity seeds its generator
		/// differently at each start.
		/// </summary>
		internal static System.Random generator = new System.Random(0);
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Resources
	{
		// Art is not shipped: a blank placeholder material of that name.
		public static Object Load(string path) { return new Material { name = path }; }
	}
}
