// Stand-in for the UnityEngine library (Unity 4 API): box colliders, the character controller, rays and
// trigger messages. No physics engine: boxes only, walls don't block, and a controller rests on what is under it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		internal virtual Vector3 Center => Vector3.zero;
		internal virtual Vector3 Size => Vector3.one;
		internal bool Active => !IsGone && enabled && gameObject.activeInHierarchy;

		static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

		internal virtual void Bounds(out Vector3 min, out Vector3 max)
		{
			min = Vector3.one * float.PositiveInfinity;
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				var corner = Center + Vector3.Scale(Size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
				var p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}

		// The distance along a ray to where it enters the box; a ray that starts inside does not hit it.
		internal bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
		{
			distance = 0;
			normal = Vector3.zero;
			Vector3 s = transform.lossyScale;
			if (s.x == 0 || s.y == 0 || s.z == 0) return false;
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (origin - transform.position), d = inv * dir;
			o = new Vector3(o.x / s.x, o.y / s.y, o.z / s.z);
			d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			Vector3 min = Center - Size / 2, max = Center + Size / 2;
			float near = 0, far = maxDistance;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float oi = At(o, i), di = At(d, i), lo = At(min, i), hi = At(max, i);
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < lo || oi > hi) return false;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
				if (near > far) return false;
			}
			if (axis < 0) return false;
			distance = near;
			var n = new Vector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0);
			normal = (transform.rotation * (At(d, axis) > 0 ? -n : n)).normalized;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center => center;
		internal override Vector3 Size => size;
	}

	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f, stepOffset = 0.3f;
		public Vector3 center;
		/// <summary>
		/// isGrounded is a writable field here, while in Unity it is read-only and only Move sets
		/// it.
		/// </summary>
		public bool isGrounded;
		internal override Vector3 Center => center;
		internal override Vector3 Size => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);

		// The upright box around the capsule, whichever way the controller faces.
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), half = Size / 2;
			min = c - half;
			max = c + half;
		}

		// Moves, then rests on the highest top under the controller that it has reached or could step onto.
		public void Move(Vector3 motion)
		{
			// Move returns nothing here, while Unity's Move returns CollisionFlags telling which
			// sides were touched.
			Bounds(out var before, out _);
			transform.position += motion;
			isGrounded = false;
			if (motion.y > 0) return;
			Bounds(out var min, out var max);
			float top = float.NegativeInfinity;
			foreach (var c in Physics.All())
			{
				if (c == this || c.isTrigger) continue;
				c.Bounds(out var cmin, out var cmax);
				if (cmax.x <= min.x || cmin.x >= max.x || cmax.z <= min.z || cmin.z >= max.z) continue;
				if (cmax.y <= before.y + stepOffset && cmax.y > top) top = cmax.y;
			}
			if (min.y > top + 0.01f) return;
			if (min.y < top) transform.position += new Vector3(0, top - min.y, 0);
			isGrounded = true;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		internal static HashSet<(CharacterController, Collider)> touching = new HashSet<(CharacterController, Collider)>();

		internal static List<Collider> All() => Engine.Objects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Active).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			direction = direction.normalized;
			foreach (var c in All())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(origin, direction, distance, out var d, out var n) && d < hitInfo.distance)
					hitInfo = new RaycastHit { distance = d, normal = n, point = origin + direction * d, collider = c };
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) =>
			Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);

		// Each frame: Enter when a controller comes to overlap a trigger, Stay while it does, Exit when it leaves.
		internal static void UpdateTriggers()
		{
			var all = All();
			var now = new HashSet<(CharacterController, Collider)>();
			// Only character controllers set off trigger messages here, while in Unity a rigidbody
			// entering a trigger does so too.
			foreach (var cc in all.OfType<CharacterController>())
			{
				cc.Bounds(out var min, out var max);
				foreach (var t in all)
				{
					if (!t.isTrigger || t.gameObject == cc.gameObject) continue;
					t.Bounds(out var tmin, out var tmax);
					if (min.x < tmax.x && tmin.x < max.x && min.y < tmax.y && tmin.y < max.y && min.z < tmax.z && tmin.z < max.z) now.Add((cc, t));
				}
			}
			var before = touching;
			touching = now;
			foreach (var p in now) Tell(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in before) if (!now.Contains(p) && p.Item1.Active && p.Item2.Active) Tell(p, "OnTriggerExit");
		}

		static void Tell((CharacterController cc, Collider t) p, string message)
		{
			Engine.SendTo(p.t.gameObject, message, p.cc);
			Engine.SendTo(p.cc.gameObject, message, p.t);
		}
	}
}
