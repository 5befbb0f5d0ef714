// Stand-in for the Unity engine's physics: axis-aligned boxes, triggers, collisions and raycasts, no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 extents => Vector3.zero;
		internal Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		internal bool overlaps(Collider o)
		{
			Vector3 d = transform.position - o.transform.position, e = extents + o.extents;
			return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 extents
		{
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		internal Vector3 lastPosition;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public struct LayerMask
	{
		/// <summary>
		/// Only the names Default and Player map to a layer here, as 0 and 8, and any other name
		/// gives -1; Unity reads the layer names from the project's settings.
		/// </summary>
		public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : layerName == "Player" ? 8 : -1; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest active collider the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Host.colliders())
			{
				// near starts at 0, so a ray whose origin lies inside a box hits it at distance 0,
				// unlike Unity, where such a ray does not detect that collider.
				float near = 0, far = float.MaxValue;
				Vector3 p = c.transform.position, e = c.extents;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { p.x - e.x, p.y - e.y, p.z - e.z }, hi = { p.x + e.x, p.y + e.y, p.z + e.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}

		internal static void reset() { touching.Clear(); }

		/// <summary>One fixed step: bodies move, then triggers and collisions are reported.</summary>
		internal static void step()
		{
			List<Rigidbody> bodies = Host.live().SelectMany(o => o.components.OfType<Rigidbody>()).ToList();
			foreach (Rigidbody b in bodies)
			{
				b.lastPosition = b.transform.position;
				b.transform.position = b.transform.position + b.velocity * Time.fixedDeltaTime;
			}
			List<Collider> all = Host.colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
			{
				Rigidbody body = a.attachedRigidbody;
				if (body == null) continue;
				foreach (Collider b in all)
				{
					if (b == a || b.attachedRigidbody == body || !a.overlaps(b) || now.Contains((b, a))) continue;
					bool first = !touching.Contains((a, b)) && !touching.Contains((b, a));
					if (a.isTrigger || b.isTrigger)
					{
						now.Add((a, b));
						if (first) { Host.send(a.gameObject, "OnTriggerEnter", b); Host.send(b.gameObject, "OnTriggerEnter", a); }
						Host.send(a.gameObject, "OnTriggerStay", b);
						Host.send(b.gameObject, "OnTriggerStay", a);
					}
					else if (first)
					{
						Collision hit = new Collision { relativeVelocity = body.velocity - (b.attachedRigidbody?.velocity ?? Vector3.zero) };
						body.velocity = Vector3.zero;
						body.transform.position = body.lastPosition;
						foreach (GameObject g in new[] { a.gameObject, b.gameObject, body.gameObject }.Distinct())
							Host.send(g, "OnCollisionEnter", hit);
					}
				}
			}
			// Pairs that leave this set get no OnTriggerExit, and no OnCollisionStay or
			// OnCollisionExit is ever sent, unlike Unity.
			touching = now;
		}
	}
}
