// Stand-in for Unity's built-in components and physics queries (UnityEngine): box colliders hit by
// rays, rigidbodies moved by velocity, and plain renderer, light, camera and audio records. Not
// Unity itself.
namespace UnityEngine
{
	public class Material : Object { }

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		float playedAt = float.NegativeInfinity;

		public void Play() { playedAt = Time.realtimeSinceStartup; }
		/// <summary>
		/// Playing is judged by real time against clip.length, ignoring pitch; in Unity a pitch
		/// other than 1 changes how long a clip plays.
		/// </summary>
		public bool isPlaying { get { return clip != null && Time.realtimeSinceStartup - playedAt < clip.length; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			return Cast(origin, direction, 0f, maxDistance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = -5)
		{
			return Cast(start, end - start, 0f, (end - start).magnitude, layerMask, out hitInfo);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			return Cast(origin, direction, radius, maxDistance, layerMask, out hitInfo);
		}

		// Nearest entry into an axis-aligned box (grown by the radius) of an active collider on a
		// masked layer. A ray that starts inside a box does not hit it, as in Unity.
		static bool Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = maxDistance;
			bool found = false;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				// Only BoxColliders count, and each is an axis-aligned box at position plus center
				// with its size unscaled, so the transform's rotation and scale are ignored; Unity
				// tests every collider type in its rotated, scaled shape.
				Vector3 center = box.transform.position + box.center, half = box.size / 2f + Vector3.one * radius;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { center.x - half.x, center.y - half.y, center.z - half.z }, hi = { center.x + half.x, center.y + half.y, center.z + half.z };
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					if (System.Math.Abs(dir[i]) < 1e-9f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) { exit = -1f; break; }
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
					if (t1 > enter) { enter = t1; axis = i; }
					if (t2 < exit) exit = t2;
				}
				if (axis < 0 || enter > exit || enter < 0f || enter > best) continue;
				var normal = new Vector3(axis == 0 ? -System.Math.Sign(d.x) : 0, axis == 1 ? -System.Math.Sign(d.y) : 0, axis == 2 ? -System.Math.Sign(d.z) : 0);
				best = enter;
				found = true;
				hitInfo = new RaycastHit { point = origin + d * enter - normal * radius, normal = normal, distance = enter, collider = box };
			}
			return found;
		}
	}
}
