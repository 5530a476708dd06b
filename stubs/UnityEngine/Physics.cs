// Stand-in for the Unity engine's physics (the engine is not in this repository): 2D boxes with
// bodies moved by velocity and gravity and stopped by static colliders, trigger and collision messages,
// the Physics2D queries on layer masks, and the 3D raycast that the touch joystick uses.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class PhysicsMaterial2D : Object
	{
		public float friction = 0.4f;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;

		/// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>
		/// This zero-size box at the transform stands for every shape except boxes. Unity's
		/// Collider2D.bounds covers the real shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
				// The box is only moved and scaled, never rotated. Unity's bounds enclose the
				// rotated box.
				return new Bounds(c, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public bool isKinematic;
		[NonSerialized] internal Vector2 force;

		/// <summary>
		/// The stub has no mass, and the force is added to the velocity times dt at the next step
		/// as if the mass were 1.
		/// </summary>
		public void AddForce(Vector2 f) { force += f; }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		const float Skin = 0.01f;
		static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Clear()
		{
			triggers.Clear();
			contacts.Clear();
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Engine.Active<Collider2D>()) if (c.enabled) list.Add(c);
			return list;
		}

		/// <summary>One fixed step: moves the bodies, then sends trigger and collision messages.</summary>
		internal static void Step(float dt)
		{
			List<Collider2D> cols = Colliders();
			Rigidbody2D[] body = new Rigidbody2D[cols.Count];
			for (int i = 0; i < cols.Count; i++) body[i] = cols[i].attachedRigidbody;
			foreach (Rigidbody2D rb in Engine.Active<Rigidbody2D>())
			{
				if (!rb.isKinematic)
				{
					rb.velocity += gravity * rb.gravityScale * dt + rb.force * dt;
					Move(rb, rb.velocity * dt, cols, body);
				}
				else rb.transform.position += (Vector3)(rb.velocity * dt);
				rb.force = Vector2.zero;
			}

			Bounds[] b = new Bounds[cols.Count];
			for (int i = 0; i < cols.Count; i++) b[i] = cols[i].bounds;
			var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
			var nowContacts = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (body[i] == null && body[j] == null || body[i] == body[j]) continue;
					if (cols[i].isTrigger || cols[j].isTrigger)
					{
						if (Overlap(b[i], b[j], 0)) nowTriggers.Add((cols[i], cols[j]));
					}
					else if (Overlap(b[i], b[j], -2 * Skin)) nowContacts.Add((cols[i], cols[j]));
				}
			var previousTriggers = triggers;
			triggers = nowTriggers;
			foreach (var pair in nowTriggers)
				Send(pair, previousTriggers.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in previousTriggers)
				if (!nowTriggers.Contains(pair) && pair.Item1 != null && pair.Item2 != null)
					Send(pair, "OnTriggerExit2D");
			var previousContacts = contacts;
			contacts = nowContacts;
			// Only OnCollisionEnter2D is sent, never OnCollisionStay2D or OnCollisionExit2D as in
			// Unity.
			foreach (var pair in nowContacts)
				if (!previousContacts.Contains(pair))
				{
					SendTo(pair.Item1, "OnCollisionEnter2D", new Collision2D { collider = pair.Item2 });
					SendTo(pair.Item2, "OnCollisionEnter2D", new Collision2D { collider = pair.Item1 });
				}
		}

		static void Send((Collider2D, Collider2D) pair, string message)
		{
			SendTo(pair.Item1, message, pair.Item2);
			SendTo(pair.Item2, message, pair.Item1);
		}

		/// <summary>Unity sends the message to the collider's object and to its rigidbody's object.</summary>
		static void SendTo(Collider2D self, string message, object other)
		{
			if (self == null) return;
			Engine.SendMessage(self.gameObject, message, other, true);
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) Engine.SendMessage(rb.gameObject, message, other, true);
		}

		static bool Overlap(Bounds a, Bounds b, float margin)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x - margin && amax.x > bmin.x + margin && amin.y < bmax.y - margin && amax.y > bmin.y + margin;
		}

		/// <summary>Moves a body along x, then y, stopping it at the non-trigger colliders that have no body.</summary>
		static void Move(Rigidbody2D rb, Vector2 delta, List<Collider2D> cols, Rigidbody2D[] body)
		{
			// A moving body stops only at non-trigger colliders that have no Rigidbody2D. Dynamic
			// bodies pass through each other, unlike Unity, where they collide.
			List<Collider2D> own = new List<Collider2D>(), solid = new List<Collider2D>();
			for (int i = 0; i < cols.Count; i++)
			{
				if (cols[i].isTrigger) continue;
				if (body[i] == rb) own.Add(cols[i]);
				else if (body[i] == null) solid.Add(cols[i]);
			}
			Vector3 pos = rb.transform.position;
			for (int axis = 0; axis < 2; axis++)
			{
				float d = axis == 0 ? delta.x : delta.y;
				if (d == 0) continue;
				float allowed = d;
				foreach (Collider2D o in own)
				{
					Bounds a = o.bounds;
					foreach (Collider2D s in solid)
					{
						Bounds sb = s.bounds;
						float aMin = axis == 0 ? a.min.x : a.min.y, aMax = axis == 0 ? a.max.x : a.max.y;
						float sMin = axis == 0 ? sb.min.x : sb.min.y, sMax = axis == 0 ? sb.max.x : sb.max.y;
						bool across = axis == 0
							? a.min.y < sb.max.y - Skin && a.max.y > sb.min.y + Skin
							: a.min.x < sb.max.x - Skin && a.max.x > sb.min.x + Skin;
						if (!across) continue;
						if (d > 0 && aMax <= sMin + Skin) allowed = Math.Min(allowed, Math.Max(0, sMin - aMax));
						if (d < 0 && aMin >= sMax - Skin) allowed = Math.Max(allowed, Math.Min(0, sMax - aMin));
					}
				}
				if (axis == 0) { pos.x += allowed; if (allowed != d) rb.velocity = new Vector2(0, rb.velocity.y); }
				else { pos.y += allowed; if (allowed != d) rb.velocity = new Vector2(rb.velocity.x, 0); }
				rb.transform.position = pos;
			}
		}

		static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = -5) { return OverlapArea(point, point, layerMask); }

		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = -5)
		{
			Collider2D[] all = OverlapAreaAll(pointA, pointB, layerMask);
			return all.Length > 0 ? all[0] : null;
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = -5)
		{
			Bounds area = new Bounds(new Vector3((pointA.x + pointB.x) / 2, (pointA.y + pointB.y) / 2, 0), new Vector3(Math.Abs(pointA.x - pointB.x), Math.Abs(pointA.y - pointB.y), 0));
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Colliders())
			{
				Bounds b = c.bounds;
				if (InMask(c, layerMask) && b.min.x <= area.max.x && b.max.x >= area.min.x && b.min.y <= area.max.y && b.max.y >= area.min.y) found.Add(c);
			}
			return found.ToArray();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -5, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Colliders())
			{
				if (!InMask(c, layerMask)) continue;
				float z = c.transform.position.z;
				if (z < minDepth || z > maxDepth) continue;
				Bounds b = c.bounds;
				float dx = Math.Max(b.min.x - point.x, Math.Max(0, point.x - b.max.x));
				float dy = Math.Max(b.min.y - point.y, Math.Max(0, point.y - b.max.y));
				if (dx * dx + dy * dy <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>The first collider on the segment; one that holds the start point is hit at once.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -5)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			Vector2 d = end - start;
			foreach (Collider2D c in Colliders())
			{
				if (!InMask(c, layerMask)) continue;
				Bounds b = c.bounds;
				float t;
				if (SegmentBox(start, d, b.min, b.max, out t) && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D { collider = c, point = start + d * t };
				}
			}
			return best;
		}

		internal static bool SegmentBox(Vector3 start, Vector3 d, Vector3 min, Vector3 max, out float t, int dims = 2, float length = 1f)
		{
			float tMin = 0, tMax = length;
			t = 0;
			for (int i = 0; i < dims; i++)
			{
				float s = i == 0 ? start.x : i == 1 ? start.y : start.z;
				float dir = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
				float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(dir) < 1e-9f)
				{
					if (s < lo || s > hi) return false;
					continue;
				}
				float t1 = (lo - s) / dir, t2 = (hi - s) / dir;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			t = tMin;
			return true;
		}
	}

	public class Collider : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// This box has no center offset and ignores rotation. Unity's BoxCollider has
				// both.
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled 3D box on the mask's layers that the ray meets within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Engine.Active<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float t;
				if (Physics2D.SegmentBox(ray.origin, ray.direction, b.min, b.max, out t, 3, maxDistance) && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
