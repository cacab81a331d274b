// Stand-in for the Unity engine (not Unity itself): plain physics — axis-aligned box colliders at their object's
// position, rigidbodies moved by velocity and gravity, raycasts, overlap spheres, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Step moves active rigidbodies by gravity and velocity, then walks all pairs of live
	/// colliders, keeping the last step's touching pairs to choose enter, stay or exit messages;
	/// Raycast and OverlapSphere test the same boxes.
	/// </summary>
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Box(out Vector3 min, out Vector3 max)
		{
			var c = transform.position + center;
			min = c - size / 2;
			max = c + size / 2;
		}
	}

	/// <summary>
	/// There is no mass, drag or contact response, so bodies pass through each other, unlike Unity,
	/// which pushes them apart.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
	}

	public class Collision { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Clear() { touching.Clear(); }

		static Collider[] Live()
		{
			return Engine.components.OfType<Collider>().Where(c => !c.destroyed && c.enabled && !c.go.prefab && c.go.activeInHierarchy).ToArray();
		}

		static bool Overlap(Collider a, Collider b)
		{
			a.Box(out var amin, out var amax);
			b.Box(out var bmin, out var bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		/// <summary>One fixed step: bodies move, then overlapping pairs get their trigger and collision messages.</summary>
		internal static void Step(float dt)
		{
			foreach (var body in Engine.components.OfType<Rigidbody>().ToArray())
				if (!body.destroyed && !body.go.prefab && body.go.activeInHierarchy)
				{
					if (body.useGravity) body.velocity += gravity * dt;
					body.transform.position += body.velocity * dt;
				}
			var cols = Live();
			var bodies = cols.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (a.go == b.go || bodies[i] != null && bodies[i] == bodies[j] || !Overlap(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && bodies[i] == null && bodies[j] == null) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					bool stay = touching.Contains(pair);
					// Only OnCollisionEnter is sent, with an empty Collision; Unity also sends
					// OnCollisionStay and OnCollisionExit.
					if (trigger) Message(a, b, stay ? "OnTriggerStay" : "OnTriggerEnter", c => c);
					else if (!stay) Message(a, b, "OnCollisionEnter", c => new Collision());
				}
			foreach (var pair in touching)
				if (!now.Contains(pair) && cols.Contains(pair.Item1) && cols.Contains(pair.Item2) && (pair.Item1.isTrigger || pair.Item2.isTrigger))
					Message(pair.Item1, pair.Item2, "OnTriggerExit", c => c);
			touching = now;
		}

		static void Message(Collider a, Collider b, string name, Func<Collider, object> arg)
		{
			Engine.SendToAll(a.gameObject, name, arg(b));
			Engine.SendToAll(b.gameObject, name, arg(a));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
		}

		/// <summary>The nearest non-trigger box that the ray enters within maxDistance (a box it starts inside is passed over).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (var c in Live())
			{
				// Triggers are skipped here and in OverlapSphere, while Unity's default queries
				// hit them.
				if (c.isTrigger) continue;
				c.Box(out var min, out var max);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int k = 0; k < 3; k++)
				{
					float o = k == 0 ? ray.origin.x : k == 1 ? ray.origin.y : ray.origin.z;
					float d = k == 0 ? ray.direction.x : k == 1 ? ray.direction.y : ray.direction.z;
					float lo = k == 0 ? min.x : k == 1 ? min.y : min.z, hi = k == 0 ? max.x : k == 1 ? max.y : max.z;
					if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) { enter = float.PositiveInfinity; break; } continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
					enter = Math.Max(enter, t1);
					exit = Math.Min(exit, t2);
				}
				if (enter < 0 || enter > exit || enter > best) continue;
				best = enter;
				found = true;
				hitInfo = new RaycastHit { point = ray.GetPoint(enter), collider = c };
			}
			return found;
		}

		/// <summary>The non-trigger boxes that touch the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Live().Where(c =>
			{
				if (c.isTrigger) return false;
				c.Box(out var min, out var max);
				var p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return (p - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}
	}
}
