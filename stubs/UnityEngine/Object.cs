// Stand-in for Unity's engine (UnityEngine): the object model the game's scripts run on, GameObjects
// with their components and hierarchy, driven by the host side in Engine.cs. Not Unity itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		public virtual string name { get { return ownName; } set { ownName = value; } }
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = Engine.Clone(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) Engine.CopyFields(c, (Component)pair.Value, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			if (Engine.loaded) Engine.WakeTree(clone);
			return map[original];
		}

		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null) Engine.DestroyNow(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.components.OfType<T>().Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = Attach(new Transform());
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			if (Engine.loaded && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			// Deactivating sends nothing here, whereas Unity calls OnDisable on the object's
			// enabled behaviours when it leaves the active hierarchy.
			if (Engine.loaded && !wasActive && activeInHierarchy) Engine.WakeTree(this);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public T GetComponentInParent<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.components.OfType<T>().Where(c => !c.destroyed));
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName);
		}

		public static GameObject Find(string name)
		{
			// The name is compared whole here, while Unity's Find treats a name with slashes as a
			// path through the hierarchy.
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined just matches no object here and gives an empty array,
			// unlike Unity, which throws for an undefined tag.
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				// Setting enabled to false sends no OnDisable in this stub, unlike Unity, which
				// calls it when an active behaviour is disabled.
				if (value && awoken && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable");
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public sealed class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
			// The returned Coroutine is a new empty object not tied to the routine, unlike
			// Unity's, which can be yielded on or passed to StopCoroutine.
			return new Coroutine();
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parent is null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent is null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentRaw(Transform value)
		{
			bool wasActive = gameObject.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			if (Engine.loaded && !wasActive && gameObject.activeInHierarchy) Engine.WakeTree(gameObject);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction);
		}
	}
}
