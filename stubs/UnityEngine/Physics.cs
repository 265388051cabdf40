// Part of the stand-in for the Unity engine: colliders as world-space boxes, OnTriggerEnter when
// two enabled colliders of different objects, one a trigger, start to overlap
// (checked each frame after Update), Physics.Raycast, Rigidbody values (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 LocalCenter
		{
			get { return Vector3.zero; }
		}

		internal virtual Vector3 LocalSize
		{
			get { return Vector3.one; }
		}

		/// <summary>The world axis-aligned box around the (scaled, rotated) local box.</summary>
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Quaternion r = t.rotation;
			Vector3 c = LocalCenter;
			Vector3 center = t.position + r * new Vector3(c.x * s.x, c.y * s.y, c.z * s.z);
			Vector3 size = LocalSize;
			Vector3 ax = r * new Vector3(size.x * s.x * 0.5f, 0f, 0f);
			Vector3 ay = r * new Vector3(0f, size.y * s.y * 0.5f, 0f);
			Vector3 az = r * new Vector3(0f, 0f, size.z * s.z * 0.5f);
			// Overlap and raycast tests use this enclosing axis-aligned box, so a rotated box, or
			// a sphere (a cube of side 2 × radius here), can hit where Unity's exact shapes would
			// not.
			Vector3 e = new Vector3(
				Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
				Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = new Vector3(center.x - e.x, center.y - e.y, center.z - e.z);
			max = new Vector3(center.x + e.x, center.y + e.y, center.z + e.z);
		}

		internal bool Live
		{
			get { return !destroyed && enabled && gameObject.activeInHierarchy; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter
		{
			get { return center; }
		}

		internal override Vector3 LocalSize
		{
			get { return size; }
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter
		{
			get { return center; }
		}

		internal override Vector3 LocalSize
		{
			get { return new Vector3(radius * 2f, radius * 2f, radius * 2f); }
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;

		/// <summary>There is no simulation: the force's effect over one frame on a unit mass is added to velocity.</summary>
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * Host.FrameStep;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly HashSet<Pair> overlapping = new HashSet<Pair>();

		struct Pair : IEquatable<Pair>
		{
			public Collider a;
			public Collider b;

			public bool Equals(Pair other)
			{
				return ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b);
			}

			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) * 31
					+ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			}
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> result = new List<Collider>();
			foreach (GameObject go in Host.objects)
			{
				if (go.destroyed)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.Live)
					{
						result.Add(col);
					}
				}
			}
			return result;
		}

		/// <summary>Sends OnTriggerEnter for pairs (one a trigger) that started to overlap since the last frame.</summary>
		internal static void Step()
		{
			List<Collider> colliders = LiveColliders();
			int n = colliders.Count;
			Vector3[] mins = new Vector3[n];
			Vector3[] maxs = new Vector3[n];
			for (int i = 0; i < n; i++)
			{
				colliders[i].WorldBox(out mins[i], out maxs[i]);
			}
			HashSet<Pair> now = new HashSet<Pair>();
			List<Pair> entered = new List<Pair>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					// Unity also needs a Rigidbody on one of the two objects before it sends
					// trigger messages; this stub pairs colliders without one, and sends only
					// OnTriggerEnter, no Stay or Exit.
					if ((!colliders[i].isTrigger && !colliders[j].isTrigger)
						|| colliders[i].gameObject == colliders[j].gameObject)
					{
						continue;
					}
					if (mins[i].x < maxs[j].x && mins[j].x < maxs[i].x && mins[i].y < maxs[j].y && mins[j].y < maxs[i].y
						&& mins[i].z < maxs[j].z && mins[j].z < maxs[i].z)
					{
						Pair p = new Pair { a = colliders[i], b = colliders[j] };
						Pair q = new Pair { a = colliders[j], b = colliders[i] };
						if (overlapping.Contains(q))
						{
							p = q;
						}
						now.Add(p);
						if (!overlapping.Contains(p))
						{
							entered.Add(p);
						}
					}
				}
			}
			overlapping.Clear();
			overlapping.UnionWith(now);
			foreach (Pair p in entered)
			{
				SendTo("OnTriggerEnter", p.a, p.b);
				SendTo("OnTriggerEnter", p.b, p.a);
			}
		}

		/// <summary>To the MonoBehaviours of the collider's object.</summary>
		static void SendTo(string message, Collider self, Collider other)
		{
			if (!self.Live || !other.Live)
			{
				return;
			}
			Host.SendToObject(self.gameObject, message, other);
		}

		/// <summary>The nearest enabled collider (triggers too, not on the Ignore Raycast layer) hit by the ray within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			float best = maxDistance;
			Vector3 o = ray.origin;
			Vector3 d = ray.direction;
			foreach (Collider col in LiveColliders())
			{
				if (col.gameObject.layer == IgnoreRaycastLayer)
				{
					continue;
				}
				Vector3 min;
				Vector3 max;
				col.WorldBox(out min, out max);
				float tNear = float.NegativeInfinity;
				float tFar = float.PositiveInfinity;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					float ok = k == 0 ? o.x : k == 1 ? o.y : o.z;
					float dk = k == 0 ? d.x : k == 1 ? d.y : d.z;
					float mink = k == 0 ? min.x : k == 1 ? min.y : min.z;
					float maxk = k == 0 ? max.x : k == 1 ? max.y : max.z;
					if (Math.Abs(dk) < 1e-12f)
					{
						miss = ok < mink || ok > maxk;
						continue;
					}
					float t1 = (mink - ok) / dk;
					float t2 = (maxk - ok) / dk;
					if (t1 > t2)
					{
						float tmp = t1;
						t1 = t2;
						t2 = tmp;
					}
					tNear = Math.Max(tNear, t1);
					tFar = Math.Min(tFar, t2);
					miss = tNear > tFar || tFar < 0f;
				}
				if (miss)
				{
					continue;
				}
				// A ray that starts inside a box hits it at distance 0, with the origin as the
				// point; Unity's Physics.Raycast does not detect colliders that contain the ray's
				// origin.
				float t = tNear >= 0f ? tNear : 0f;
				if (t <= best)
				{
					best = t;
					found = true;
					hitInfo.collider = col;
					hitInfo.point = new Vector3(o.x + d.x * t, o.y + d.y * t, o.z + d.z * t);
				}
			}
			return found;
		}

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			overlapping.Clear();
		}
	}
}
