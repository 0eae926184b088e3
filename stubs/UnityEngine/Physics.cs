// Stand-in of Unity's physics: colliders with world boxes (AABB) and Physics.Raycast against them.
// Rigidbodies move only once set going (a force or a velocity): gravity and forces change the velocity; a body stops where
// its collider runs into another one and falls on from there, until it lands on top of one (and falls again when that one
// moves away). Leaves out bodies never set going falling, bounce, friction, joints, and collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		// The world AABB of the local box under the object's transform.
		public Bounds bounds { get { Bounds b = LocalBox(); return Physics.WorldBox(transform, b.center, b.size); } }
		// A ray against this collider alone.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Bounds b = bounds;
			float d;
			if (!b.IntersectRay(ray, out d) || d > distance) return false;
			hitInfo = Physics.Hit(this, b, ray, d);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * (radius * 2)); }
	}

	public class MeshCollider : Collider { }

	// Moves its object by the given motion; collisions are left out like the rest of the physics (no OnControllerColliderHit).
	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}


	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
				public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public float mass = 1;
		// Forces are summed until the next physics step; a body set going moves until it lands.
		internal Vector3 force;
		internal bool going;
		internal Collider restingOn;
		public void AddForce(Vector3 f) { force += f; }
		public void AddForce(float x, float y, float z) { force += new Vector3(x, y, z); }
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider { get { return hitCollider; } }
		public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<long> ignored = new HashSet<long>();

		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Matrix4x4 m = t.localToWorldMatrix;
			Vector3 h = size * 0.5f;
			Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
			return b;
		}

		static List<RaycastHit> Cast(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in World.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				Bounds b = c.bounds;
				float d;
				if (!b.IntersectRay(ray, out d) || d > distance) continue;
				hits.Add(Hit(c, b, ray, d));
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
		internal static RaycastHit Hit(Collider c, Bounds b, Ray ray, float d)
		{
			RaycastHit h = new RaycastHit();
			h.hitCollider = c; h.distance = d; h.point = ray.GetPoint(d);
			h.normal = Normal(b, h.point);
			return h;
		}
		static Vector3 Normal(Bounds b, Vector3 p)
		{
			Vector3 q = p - b.center, e = b.extents, n = Vector3.zero;
			float best = -1;
			for (int i = 0; i < 3; i++)
			{
				float r = e[i] > 0 ? Math.Abs(q[i]) / e[i] : 1;
				if (r > best) { best = r; n = Vector3.zero; n[i] = Math.Sign(q[i]) == 0 ? 1 : Math.Sign(q[i]); }
			}
			return n;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> hits = Cast(ray, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { return Cast(ray, distance, layerMask).Count > 0; }
		public static bool Raycast(Ray ray, float distance) { return Cast(ray, distance, DefaultRaycastLayers).Count > 0; }
		public static bool Raycast(Ray ray) { return Cast(ray, Mathf.Infinity, DefaultRaycastLayers).Count > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction)); }

		// One physics step after FixedUpdate: a non-kinematic body that has a force or a velocity moves; a collider it was not
		// touching before the step stops it at the point of contact (it rests if it landed on top, else falls on).
		internal static void Step(float dt)
		{
			foreach (Object o in World.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody r = (Rigidbody)o;
				Collider own = r.GetComponent<Collider>();
				if (r.isKinematic) { r.force = Vector3.zero; r.going = false; r.restingOn = null; continue; }
				if (r.restingOn != null && !Under(r.restingOn, own)) { r.going = true; r.restingOn = null; }
				if (r.force != Vector3.zero || r.velocity != Vector3.zero) r.going = true;
				if (!r.going) continue;
				r.velocity += (r.force / r.mass + (r.useGravity ? gravity : Vector3.zero)) * dt;
				r.force = Vector3.zero;
				List<Collider> touching = own == null ? null : Touching(own, null);
				Vector3 from = r.transform.position, to = from + r.velocity * dt;
				r.transform.position = to;
				List<Collider> hit = own == null ? null : Touching(own, touching);
				if (hit == null || hit.Count == 0) continue;
				float lo = 0, hi = 1;
				for (int i = 0; i < 12; i++)
				{
					float mid = (lo + hi) / 2;
					r.transform.position = Vector3.Lerp(from, to, mid);
					if (Touching(own, touching).Count > 0) hi = mid; else lo = mid;
				}
				r.transform.position = Vector3.Lerp(from, to, lo);
				r.velocity = Vector3.zero;
				float bottom = own.bounds.min.y;
				foreach (Collider c in hit) if (c.bounds.max.y <= bottom + 0.01f) { r.going = false; r.restingOn = c; }
			}
		}
		// Whether the collider (still there) lies right under the other's box.
		static bool Under(Collider c, Collider own)
		{
			if (c == null || own == null || !c.enabled || !c.gameObject.active) return false;
			Bounds a = c.bounds, b = own.bounds;
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.z <= b.max.z && a.max.z >= b.min.z && Math.Abs(a.max.y - b.min.y) < 0.5f;
		}
		// The solid colliders whose boxes meet this one's, leaving out those in except.
		static List<Collider> Touching(Collider own, List<Collider> except)
		{
			List<Collider> l = new List<Collider>();
			Bounds b = own.bounds;
			foreach (Object o in World.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c == own || !c.enabled || c.isTrigger || (except != null && except.Contains(c))) continue;
				if (c.bounds.Intersects(b)) l.Add(c);
			}
			return l;
		}

		// Remembered for the collision simulation the stand-in does not run.
		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			long key = Math.Min(a.GetInstanceID(), b.GetInstanceID()) * 1000000L + Math.Max(a.GetInstanceID(), b.GetInstanceID());
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
	}
}
