// Stand-in for Unity's physics, kept plain: axis-aligned world boxes for box colliders, ray casts
// against them, and a CharacterController that moves, stands on, climbs and bumps into boxes and
// sends OnControllerColliderHit / OnTriggerEnter.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 min, max;
		/// <summary>
		/// Takes the two corners, unlike Unity's Bounds, whose constructor takes a center and a
		/// size.
		/// </summary>
		public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }
		public bool Intersects(Bounds b)
		{
			// Strict comparisons mean boxes that only touch do not intersect, unlike Unity's
			// Bounds.Intersects, which counts touching faces.
			return min.x < b.max.x && max.x > b.min.x && min.y < b.max.y && max.y > b.min.y && min.z < b.max.z && max.z > b.min.z;
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// A collider type without its own override is a zero-size box at its position, so ray
		/// casts and moves almost never meet it, unlike Unity, which uses the real shape.
		/// </summary>
		public virtual Bounds bounds { get { Vector3 p = transform.position; return new Bounds(p, p); } }
		internal bool Live { get { return !m_Destroyed && m_Enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = -min;
				Transform t = transform;
				Vector3 pos = t.position, scale = t.lossyScale;
				Quaternion rot = t.rotation;
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 w = pos + rot * Vector3.Scale(scale, c);
					min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
					max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
				}
				return new Bounds(min, max);
			}
		}
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point;
		public Vector3 moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/// <summary>An upright box of radius and height whose bottom is at transform.position + center - height/2.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center = new Vector3(0, 1, 0);
		public float stepOffset = 0.5f;
		public float skinWidth = 0.08f;
		internal HashSet<Collider> m_Touching = new HashSet<Collider>();

		public override Bounds bounds
		{
			get
			{
				Vector3 c = transform.position + center;
				Vector3 e = new Vector3(radius, height * 0.5f, radius);
				return new Bounds(c - e, c + e);
			}
		}

		/// <summary>
		/// Resolves the motion one axis at a time (x, then z, then y) against boxes, with no slopes
		/// or slope limit, unlike Unity's single capsule sweep of the whole motion.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			Bounds start = bounds;
			List<KeyValuePair<Collider, Bounds>> solids = new List<KeyValuePair<Collider, Bounds>>();
			foreach (Collider c in Engine.s_Colliders.ToArray())
				if (c.Live && !c.isTrigger && !(c is CharacterController)) solids.Add(new KeyValuePair<Collider, Bounds>(c, c.bounds));
			List<Collider> hits = new List<Collider>();
			Vector3 pos = transform.position;

			pos = MoveAxis(pos, 0, motion.x, solids, hits, ref flags);
			pos = MoveAxis(pos, 2, motion.z, solids, hits, ref flags);
			pos = MoveVertical(pos, motion.y, solids, hits, ref flags);
			transform.position = pos;

			if ((flags & CollisionFlags.Below) == 0)
			{
				Bounds b = bounds;
				foreach (KeyValuePair<Collider, Bounds> s in solids)
				{
					Collider c = s.Key;
					Bounds o = s.Value;
					if (Overlap2D(b, o) && o.max.y <= b.min.y + 0.001f && o.max.y >= b.min.y - skinWidth)
					{
						flags |= CollisionFlags.Below;
						if (!hits.Contains(c)) hits.Add(c);
					}
				}
			}

			foreach (Collider c in hits)
			{
				if (!c.Live) continue;
				ControllerColliderHit hit = new ControllerColliderHit();
				hit.controller = this;
				hit.collider = c;
				// The reported point is the controller's position after the move, not the contact
				// point Unity gives.
				hit.point = transform.position;
				hit.moveDirection = motion.normalized;
				gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			}
			UpdateTriggers(start, bounds);
			return flags;
		}

		static bool Overlap2D(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x - 0.001f && a.max.x > b.min.x + 0.001f && a.min.z < b.max.z - 0.001f && a.max.z > b.min.z + 0.001f;
		}

		Bounds BoundsAt(Vector3 pos)
		{
			Vector3 c = pos + center;
			Vector3 e = new Vector3(radius, height * 0.5f, radius);
			return new Bounds(c - e, c + e);
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : (axis == 1 ? v.y : v.z); }
		static Vector3 Add(Vector3 v, int axis, float d)
		{
			if (axis == 0) v.x += d; else if (axis == 1) v.y += d; else v.z += d;
			return v;
		}

		/// <summary>A horizontal sweep: stops at the first box in the way, or steps up onto a low one.</summary>
		Vector3 MoveAxis(Vector3 pos, int axis, float d, List<KeyValuePair<Collider, Bounds>> solids, List<Collider> hits, ref CollisionFlags flags)
		{
			if (d == 0) return pos;
			Bounds b = BoundsAt(pos);
			float feet = b.min.y;
			float travel = d;
			float climb = feet;
			foreach (KeyValuePair<Collider, Bounds> s in solids)
			{
				Collider c = s.Key;
				Bounds o = s.Value;
				int other = axis == 0 ? 2 : 0;
				if (!(Get(b.min, other) < Get(o.max, other) - 0.001f && Get(b.max, other) > Get(o.min, other) + 0.001f)) continue;
				if (o.max.y <= feet + 0.001f || o.min.y >= b.max.y - 0.001f) continue;
				float gap = d > 0 ? Get(o.min, axis) - Get(b.max, axis) : Get(b.min, axis) - Get(o.max, axis);
				if (gap < -0.001f || gap >= Math.Abs(d)) continue;
				if (o.max.y <= feet + stepOffset)
				{
					climb = Math.Max(climb, o.max.y);
					if (!hits.Contains(c)) hits.Add(c);
					continue;
				}
				if (gap < Math.Abs(travel))
				{
					travel = Math.Sign(d) * Math.Max(gap, 0);
				}
				flags |= CollisionFlags.Sides;
				if (!hits.Contains(c)) hits.Add(c);
			}
			pos = Add(pos, axis, travel);
			if (climb > feet) pos.y += climb - feet;
			return pos;
		}

		Vector3 MoveVertical(Vector3 pos, float d, List<KeyValuePair<Collider, Bounds>> solids, List<Collider> hits, ref CollisionFlags flags)
		{
			if (d == 0) return pos;
			Bounds b = BoundsAt(pos);
			float travel = d;
			Collider stop = null;
			foreach (KeyValuePair<Collider, Bounds> s in solids)
			{
				Collider c = s.Key;
				Bounds o = s.Value;
				if (!Overlap2D(b, o)) continue;
				if (d < 0)
				{
					// feet less than a step inside a floor stand on its top
					float gap = b.min.y - o.max.y;
					if (gap >= -stepOffset && o.min.y < b.min.y && gap < -travel) { travel = -gap; stop = c; }
				}
				else
				{
					float gap = o.min.y - b.max.y;
					if (gap >= -0.001f && gap < travel) { travel = Math.Max(gap, 0); stop = c; }
				}
			}
			if (stop != null)
			{
				flags |= d < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				if (!hits.Contains(stop)) hits.Add(stop);
			}
			pos.y += travel;
			return pos;
		}

		/// <summary>OnTriggerEnter to both sides for each trigger the swept box first overlaps.</summary>
		void UpdateTriggers(Bounds from, Bounds to)
		{
			Bounds swept = new Bounds(
				new Vector3(Math.Min(from.min.x, to.min.x), Math.Min(from.min.y, to.min.y), Math.Min(from.min.z, to.min.z)),
				new Vector3(Math.Max(from.max.x, to.max.x), Math.Max(from.max.y, to.max.y), Math.Max(from.max.z, to.max.z)));
			HashSet<Collider> now = new HashSet<Collider>();
			foreach (Collider c in Engine.s_Colliders.ToArray())
			{
				if (!c.Live || !c.isTrigger || c == this) continue;
				if (!(m_Touching.Contains(c) ? to : swept).Intersects(c.bounds)) continue;
				now.Add(c);
				if (m_Touching.Contains(c)) continue;
				// Trigger messages go out at once inside Move, and a trigger that is left is just
				// dropped from the set with no OnTriggerExit, unlike Unity, which sends
				// OnTriggerExit and dispatches trigger events from the physics step.
				gameObject.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
				if (c.Live) c.gameObject.SendMessage("OnTriggerEnter", this, SendMessageOptions.DontRequireReceiver);
			}
			m_Touching = now;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit h in Cast(new Ray(origin, direction), distance, layerMask))
				if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
			return found;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return Cast(ray, distance, DefaultRaycastLayers).ToArray(); }

		static List<RaycastHit> Cast(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Engine.s_Colliders.ToArray())
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				if (Slab(ray, c.bounds, out t) && t <= distance)
				{
					RaycastHit h = new RaycastHit();
					h.collider = c;
					h.distance = t;
					h.point = ray.origin + ray.direction * t;
					hits.Add(h);
				}
			}
			return hits;
		}

		/// <summary>Entry distance of the ray into the box; a ray that starts inside does not hit it.</summary>
		static bool Slab(Ray r, Bounds b, out float t)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = axis == 0 ? r.origin.x : (axis == 1 ? r.origin.y : r.origin.z);
				float d = axis == 0 ? r.direction.x : (axis == 1 ? r.direction.y : r.direction.z);
				float lo = axis == 0 ? b.min.x : (axis == 1 ? b.min.y : b.min.z);
				float hi = axis == 0 ? b.max.x : (axis == 1 ? b.max.y : b.max.z);
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) { t = 0; return false; }
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
			}
			t = tmin;
			return tmin <= tmax && tmin >= 0;
		}
	}
}
