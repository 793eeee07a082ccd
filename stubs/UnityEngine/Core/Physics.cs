// Stand-in for Unity's physics as the game uses it: trigger colliders overlap-tested each frame from their
// transforms (OnTriggerEnter/Stay/Exit to both sides), Raycast and Linecast against the same shapes,
// IgnoreCollision, and CharacterController.Move. Boxes are tested as world-aligned boxes around their rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool enabledField = true;
		[SerializeField] internal bool trigger;

		public bool enabled { get { return enabledField; } set { enabledField = value; } }
		public bool isTrigger { get { return trigger; } set { trigger = value; } }

		internal bool Live { get { return enabledField && !destroyed && gameObject.activeInHierarchy; } }

		// The shape in the world: a box (min, max) or a capsule (segment a-b with a radius; a sphere when a == b).
		internal virtual Shape World() { return Shape.Box(transform.position, Vector3.zero); }

		internal Shape Capsule(Vector3 center, float radius, float height, int direction)
		{
			Vector3 s = transform.lossyScale;
			float[] scale = { Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z) };
			float r = radius * Math.Max(scale[(direction + 1) % 3], scale[(direction + 2) % 3]);
			float half = Math.Max(0f, height * scale[direction] / 2f - r);
			Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
			Vector3 c = transform.TransformPoint(center);
			Vector3 offset = transform.rotation * (axis * half);
			return new Shape { capsule = true, a = c - offset, b = c + offset, radius = r };
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] internal Vector3 center = Vector3.zero;
		[SerializeField] internal Vector3 size = new Vector3(1f, 1f, 1f);

		internal override Shape World()
		{
			Vector3 s = transform.lossyScale;
			Vector3 h = new Vector3(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f, Math.Abs(size.z * s.z) / 2f);
			Quaternion q = transform.rotation;
			Vector3 ex = q * new Vector3(h.x, 0f, 0f), ey = q * new Vector3(0f, h.y, 0f), ez = q * new Vector3(0f, 0f, h.z);
			var extent = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x), Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y), Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
			return Shape.Box(transform.TransformPoint(center), extent);
		}
	}

	public class SphereCollider : Collider
	{
		[SerializeField] internal Vector3 center = Vector3.zero;
		[SerializeField] internal float sphereRadius = 0.5f;

		public float radius { get { return sphereRadius; } set { sphereRadius = value; } }

		/// <summary>
		/// With direction 1, the radius scales by the larger of the x and z scale and ignores y.
		/// Unity scales a sphere by the largest of all three axes.
		/// </summary>
		internal override Shape World() { return Capsule(center, sphereRadius, 0f, 1); }
	}

	public class CapsuleCollider : Collider
	{
		[SerializeField] internal Vector3 center = Vector3.zero;
		[SerializeField] internal float radius = 0.5f;
		[SerializeField] internal float height = 2f;
		[SerializeField] internal int direction = 1;

		internal override Shape World() { return Capsule(center, radius, height, direction); }
	}

	public class CharacterController : Collider
	{
		[SerializeField] internal Vector3 controllerCenter = Vector3.zero;
		[SerializeField] internal float radius = 0.5f;
		[SerializeField] internal float height = 2f;

		public Vector3 center { get { return controllerCenter; } set { controllerCenter = value; } }

		/// <summary>
		/// Move only shifts the position, with no collision, sliding or grounding. Unity's Move
		/// resolves collisions and returns CollisionFlags, where this returns nothing.
		/// </summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }

		internal override Shape World() { return Capsule(controllerCenter, radius, height, 1); }
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 point;
		internal float distance;

		public Collider collider { get { return hitCollider; } }
	}

	internal struct Shape
	{
		internal bool capsule;
		internal Vector3 a, b;
		internal float radius;

		internal static Shape Box(Vector3 center, Vector3 extent) { return new Shape { a = center - extent, b = center + extent }; }

		static float Clamp(float v, float lo, float hi) { return v < lo ? lo : v > hi ? hi : v; }

		// The distance from a point to this shape's core (the box itself, or the capsule's segment).
		float CoreDistance(Vector3 p)
		{
			if (!capsule) return Vector3.Distance(p, new Vector3(Clamp(p.x, a.x, b.x), Clamp(p.y, a.y, b.y), Clamp(p.z, a.z, b.z)));
			Vector3 ab = b - a;
			float len = ab.x * ab.x + ab.y * ab.y + ab.z * ab.z;
			float t = len == 0f ? 0f : Clamp(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y + (p.z - a.z) * ab.z) / len, 0f, 1f);
			return Vector3.Distance(p, a + ab * t);
		}

		internal bool Overlaps(Shape o)
		{
			if (!capsule && !o.capsule)
				return a.x <= o.b.x && o.a.x <= b.x && a.y <= o.b.y && o.a.y <= b.y && a.z <= o.b.z && o.a.z <= b.z;
			if (!capsule) return o.Overlaps(this);
			for (int i = 0; i <= 16; i++)
			{
				Vector3 p = a + (b - a) * (i / 16f);
				if (o.CoreDistance(p) <= radius + (o.capsule ? o.radius : 0f)) return true;
				if (a == b) break;
			}
			return false;
		}

		// The distance along the ray (direction of unit length) to the shape, or -1.
		internal float Cast(Vector3 origin, Vector3 dir)
		{
			if (!capsule)
			{
				float near = 0f, far = float.MaxValue;
				float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, lo = { a.x, a.y, a.z }, hi = { b.x, b.y, b.z };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-7f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1f; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				return near <= far ? near : -1f;
			}
			float best = -1f;
			for (int i = 0; i <= 16; i++)
			{
				Vector3 c = a + (b - a) * (i / 16f), oc = origin - c;
				float bq = oc.x * dir.x + oc.y * dir.y + oc.z * dir.z;
				float disc = bq * bq - (oc.x * oc.x + oc.y * oc.y + oc.z * oc.z - radius * radius);
				if (disc < 0f) continue;
				float t = -bq - (float)Math.Sqrt(disc);
				if (t < 0f) t = -bq + (float)Math.Sqrt(disc) >= 0f ? 0f : -1f;
				if (t >= 0f && (best < 0f || t < best)) best = t;
				if (a == b) break;
			}
			return best;
		}
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		const int DefaultRaycastLayers = ~(1 << 2);

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
			else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo); }

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Cast(start, end - start, Vector3.Distance(start, end), layerMask, out hitInfo);
		}

		/// <summary>
		/// A ray whose origin is inside a box or capsule hits it at distance 0 here. Unity's
		/// raycasts do not detect a collider that contains the origin.
		/// </summary>
		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Engine.Live<Collider>())
			{
				if (!c.enabledField || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.World().Cast(origin, dir);
				if (t >= 0f && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { hitCollider = c, point = origin + dir * t, distance = t };
				}
			}
			return hitInfo.hitCollider != null;
		}

		// Once a frame: OnTriggerEnter, OnTriggerStay and OnTriggerExit to both sides of each pair with a trigger.
		internal static void Step()
		{
			List<Collider> live = Engine.Live<Collider>().Where(c => c.enabledField).ToList();
			var shapes = live.Select(c => c.World()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider x = live[i], y = live[j];
					// Pairs need a trigger but no Rigidbody in this stub. Unity sends trigger
					// messages only when a Rigidbody or CharacterController is involved.
					if (!(x.trigger || y.trigger) || x.gameObject == y.gameObject || ignored.Contains((x, y))) continue;
					if (shapes[i].Overlaps(shapes[j])) now.Add((x, y));
				}
			HashSet<(Collider, Collider)> before = touching;
			touching = now;
			foreach (var pair in now)
				Tell(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in before)
				if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) Tell(pair, "OnTriggerExit");
		}

		static void Tell((Collider, Collider) pair, string message)
		{
			if (!pair.Item1.Live || !pair.Item2.Live) return;
			Messages.Send(pair.Item1.gameObject, message, pair.Item2, true, SendMessageOptions.DontRequireReceiver);
			if (pair.Item1.Live && pair.Item2.Live) Messages.Send(pair.Item2.gameObject, message, pair.Item1, true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
