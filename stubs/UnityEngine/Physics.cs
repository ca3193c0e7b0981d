// Stand-in for UnityEngine's physics (Unity 4.6 API): colliders as world bounds, rigidbodies, raycasts and trigger messages, plain but working.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// A small physics pass over the live scene objects. Each fixed step, SimulateTriggers first
	/// has StepBodies move every active rigidbody by gravity, drag and velocity and push its solid
	/// colliders out of the others. It then sorts the world bounds of all live colliders by their x
	/// minimum and sweeps them for overlapping pairs in which at least one collider is a trigger
	/// and the two belong to different rigidbodies. Enter, stay and exit messages come from
	/// comparing those pairs with the previous step's set, which is held in the static fields.
	/// </summary>
	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_Origin; }
		}

		public Vector3 direction
		{
			get { return m_Direction; }
		}

		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}

		public override string ToString()
		{
			return "Origin: " + m_Origin + ", Dir: " + m_Direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public class Collider : Component
	{
		bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Vector3 min, max;
				GetWorldMinMax(out min, out max);
				Bounds b = new Bounds();
				b.SetMinMax(min, max);
				return b;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (!IsLive)
			{
				return false;
			}
			float t;
			Vector3 normal;
			if (!IntersectRay(ray, out t, out normal) || t > distance)
			{
				return false;
			}
			hitInfo.point = ray.GetPoint(t);
			hitInfo.normal = normal;
			hitInfo.distance = t;
			hitInfo.collider = this;
			return true;
		}

		internal bool IsLive
		{
			get { return this != null && m_Enabled && gameObject != null && gameObject.activeInHierarchy; }
		}

		internal virtual void GetWorldMinMax(out Vector3 min, out Vector3 max)
		{
			BoxMinMax(Vector3.zero, Vector3.one, out min, out max);
		}

		internal virtual bool IntersectRay(Ray ray, out float t, out Vector3 normal)
		{
			Vector3 min, max;
			GetWorldMinMax(out min, out max);
			return Physics.SlabTest(ray.origin, ray.direction, min, max, out t, out normal);
		}

		internal void BoxMinMax(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
		{
			Transform tr = transform;
			Vector3 e = size * 0.5f;
			min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(
					center.x + ((i & 1) == 0 ? -e.x : e.x),
					center.y + ((i & 2) == 0 ? -e.y : e.y),
					center.z + ((i & 4) == 0 ? -e.z : e.z));
				Vector3 w = tr.TransformPoint(corner);
				min = Physics.Min(min, w);
				max = Physics.Max(max, w);
			}
		}

		// A box in local space: the ray is taken into local space, so rotation and scale are exact.
		internal bool IntersectLocalBox(Ray ray, Vector3 center, Vector3 size, out float t, out Vector3 normal)
		{
			Transform tr = transform;
			Vector3 scale = tr.lossyScale;
			if (Mathf.Abs(scale.x) < 1e-6f || Mathf.Abs(scale.y) < 1e-6f || Mathf.Abs(scale.z) < 1e-6f)
			{
				Vector3 min, max;
				BoxMinMax(center, size, out min, out max);
				return Physics.SlabTest(ray.origin, ray.direction, min, max, out t, out normal);
			}
			Vector3 o = tr.InverseTransformPoint(ray.origin);
			Vector3 d = tr.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 e = size * 0.5f;
			float lt;
			Vector3 ln;
			if (!Physics.SlabTest(o, d, center - e, center + e, out lt, out ln))
			{
				t = 0f;
				normal = Vector3.zero;
				return false;
			}
			t = (tr.TransformPoint(o + d * lt) - ray.origin).magnitude;
			normal = tr.TransformDirection(ln).normalized;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void GetWorldMinMax(out Vector3 min, out Vector3 max)
		{
			BoxMinMax(center, size, out min, out max);
		}

		internal override bool IntersectRay(Ray ray, out float t, out Vector3 normal)
		{
			return IntersectLocalBox(ray, center, size, out t, out normal);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return Mathf.Abs(radius) * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		internal override void GetWorldMinMax(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			Vector3 e = new Vector3(r, r, r);
			min = c - e;
			max = c + e;
		}

		internal override bool IntersectRay(Ray ray, out float t, out Vector3 normal)
		{
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float q = Vector3.Dot(oc, oc) - r * r;
			float disc = b * b - q;
			t = 0f;
			normal = Vector3.zero;
			if (q < 0f || disc < 0f)
			{
				return false;
			}
			t = -b - Mathf.Sqrt(disc);
			if (t < 0f)
			{
				return false;
			}
			normal = (ray.GetPoint(t) - c).normalized;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public float drag = 0f;
		public bool useGravity = true;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static Vector3 Min(Vector3 a, Vector3 b)
		{
			return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		}

		internal static Vector3 Max(Vector3 a, Vector3 b)
		{
			return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		}

		static float Get(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		static void Set(ref Vector3 v, int axis, float value)
		{
			if (axis == 0)
			{
				v.x = value;
			}
			else if (axis == 1)
			{
				v.y = value;
			}
			else
			{
				v.z = value;
			}
		}

		// Ray against an axis-aligned box; no hit when the origin is inside, as in Unity.
		internal static bool SlabTest(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float t, out Vector3 normal)
		{
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			t = 0f;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float o = Get(origin, i), d = Get(dir, i), lo = Get(min, i), hi = Get(max, i);
				if (Mathf.Abs(d) < 1e-12f)
				{
					if (o < lo || o > hi)
					{
						return false;
					}
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float s = -1f;
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
					s = 1f;
				}
				if (t1 > tNear)
				{
					tNear = t1;
					axis = i;
					sign = s;
				}
				if (t2 < tFar)
				{
					tFar = t2;
				}
				if (tNear > tFar || tFar < 0f)
				{
					return false;
				}
			}
			if (axis < 0 || tNear < 0f)
			{
				return false;
			}
			t = tNear;
			Set(ref normal, axis, sign);
			return true;
		}

		struct Entry
		{
			public Collider collider;
			public Rigidbody body;
			public Vector3 min, max;
		}

		struct Pair : IEquatable<Pair>
		{
			public Collider a, b;

			public Pair(Collider x, Collider y)
			{
				if (RuntimeHelpers.GetHashCode(x) <= RuntimeHelpers.GetHashCode(y))
				{
					a = x;
					b = y;
				}
				else
				{
					a = y;
					b = x;
				}
			}

			public bool Equals(Pair o)
			{
				return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b);
			}

			public override bool Equals(object o)
			{
				return o is Pair && Equals((Pair)o);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(a) * 31 + RuntimeHelpers.GetHashCode(b);
			}
		}

		static readonly List<Entry> s_Entries = new List<Entry>();
		static readonly Comparison<Entry> s_ByMinX = (p, q) => p.min.x.CompareTo(q.min.x);
		static HashSet<Pair> s_Touching = new HashSet<Pair>();
		static HashSet<Pair> s_Now = new HashSet<Pair>();
		static readonly List<Pair> s_Exits = new List<Pair>();
		static readonly List<KeyValuePair<Pair, bool>> s_Current = new List<KeyValuePair<Pair, bool>>();

		internal static void ResetState()
		{
			s_Touching.Clear();
			s_Now.Clear();
			s_Entries.Clear();
			s_Exits.Clear();
			s_Current.Clear();
		}

		// One fixed step: moves the rigidbodies, then sends the trigger messages.
		internal static void SimulateTriggers()
		{
			StepBodies(Time.fixedDeltaTime);
			CollectEntries(false);
			s_Now.Clear();
			s_Current.Clear();
			for (int i = 0; i < s_Entries.Count; i++)
			{
				Entry p = s_Entries[i];
				for (int j = i + 1; j < s_Entries.Count; j++)
				{
					Entry q = s_Entries[j];
					if (q.min.x > p.max.x)
					{
						break;
					}
					if (!p.collider.isTrigger && !q.collider.isTrigger)
					{
						continue;
					}
					if ((object)p.body == null && (object)q.body == null || ReferenceEquals(p.body, q.body))
					{
						continue;
					}
					// Overlap is judged on world axis-aligned bounds only, so a rotated box or a
					// sphere counts as touching wherever its bounds do, whereas Unity tests the
					// actual shapes.
					if (q.min.y > p.max.y || q.max.y < p.min.y || q.min.z > p.max.z || q.max.z < p.min.z)
					{
						continue;
					}
					Pair pair = new Pair(p.collider, q.collider);
					if (s_Now.Add(pair))
					{
						s_Current.Add(new KeyValuePair<Pair, bool>(pair, s_Touching.Contains(pair)));
					}
				}
			}
			s_Exits.Clear();
			foreach (Pair pair in s_Touching)
			{
				if (!s_Now.Contains(pair))
				{
					s_Exits.Add(pair);
				}
			}
			HashSet<Pair> swap = s_Touching;
			s_Touching = s_Now;
			s_Now = swap;
			for (int i = 0; i < s_Current.Count; i++)
			{
				Send(s_Current[i].Key, s_Current[i].Value ? "OnTriggerStay" : "OnTriggerEnter");
			}
			for (int i = 0; i < s_Exits.Count; i++)
			{
				Send(s_Exits[i], "OnTriggerExit");
			}
		}

		static void CollectEntries(bool solidOnly)
		{
			s_Entries.Clear();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.IsLive || solidOnly && c.isTrigger)
				{
					continue;
				}
				Entry e = new Entry();
				e.collider = c;
				Rigidbody body = c.attachedRigidbody;
				e.body = body != null ? body : null;
				c.GetWorldMinMax(out e.min, out e.max);
				s_Entries.Add(e);
			}
			s_Entries.Sort(s_ByMinX);
		}

		static void Send(Pair pair, string message)
		{
			SendTo(pair.a, pair.b, message);
			SendTo(pair.b, pair.a, message);
		}

		static void SendTo(Collider self, Collider other, string message)
		{
			if (self == null || !self.gameObject.activeInHierarchy)
			{
				return;
			}
			GameObject go = self.gameObject;
			Rigidbody body = self.attachedRigidbody;
			GameObject bodyGo = body != null ? body.gameObject : null;
			try
			{
				go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			if (bodyGo != null && !ReferenceEquals(bodyGo, go) && bodyGo.activeInHierarchy)
			{
				try
				{
					bodyGo.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// Plain rigidbody motion: gravity, drag, velocity; a body's solid colliders are pushed out of other
		// solid colliders along the side they came from, and the velocity into that side is dropped.
		static void StepBodies(float dt)
		{
			Object[] bodies = Object.FindObjectsOfType(typeof(Rigidbody));
			if (bodies.Length == 0)
			{
				return;
			}
			bool collected = false;
			foreach (Object o in bodies)
			{
				Rigidbody body = (Rigidbody)o;
				if (body == null || !body.gameObject.activeInHierarchy)
				{
					continue;
				}
				Vector3 v = body.velocity;
				if (body.useGravity)
				{
					v += gravity * dt;
				}
				v *= Mathf.Clamp01(1f - body.drag * dt);
				Vector3 delta = v * dt;
				Transform tr = body.transform;
				tr.position = tr.position + delta;
				if (!collected)
				{
					CollectEntries(true);
					collected = true;
				}
				Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
				Vector3 max = -min;
				bool hasShape = false;
				for (int i = 0; i < s_Entries.Count; i++)
				{
					if (ReferenceEquals(s_Entries[i].body, body))
					{
						Vector3 cmin, cmax;
						s_Entries[i].collider.GetWorldMinMax(out cmin, out cmax);
						min = Physics.Min(min, cmin);
						max = Physics.Max(max, cmax);
						hasShape = true;
					}
				}
				if (hasShape)
				{
					Vector3 push = Vector3.zero;
					for (int i = 0; i < s_Entries.Count; i++)
					{
						Entry e = s_Entries[i];
						if (ReferenceEquals(e.body, body))
						{
							continue;
						}
						Vector3 amin = min + push, amax = max + push;
						if (e.min.x >= amax.x || e.max.x <= amin.x || e.min.y >= amax.y || e.max.y <= amin.y || e.min.z >= amax.z || e.max.z <= amin.z)
						{
							continue;
						}
						int axis = -1;
						float best = float.PositiveInfinity, amount = 0f;
						for (int k = 0; k < 3; k++)
						{
							float up = Get(e.max, k) - Get(amin, k);
							float down = Get(e.min, k) - Get(amax, k);
							bool fromAbove = Get(amin, k) - Get(delta, k) >= Get(e.max, k) - 1e-3f;
							bool fromBelow = Get(amax, k) - Get(delta, k) <= Get(e.min, k) + 1e-3f;
							if (fromAbove || fromBelow)
							{
								axis = k;
								amount = fromAbove ? up : down;
								break;
							}
							if (up < best)
							{
								best = up;
								axis = k;
								amount = up;
							}
							if (-down < best)
							{
								best = -down;
								axis = k;
								amount = down;
							}
						}
						Set(ref push, axis, Get(push, axis) + amount);
						if (amount > 0f && Get(v, axis) < 0f || amount < 0f && Get(v, axis) > 0f)
						{
							Set(ref v, axis, 0f);
						}
					}
					if (push != Vector3.zero)
					{
						tr.position = tr.position + push;
					}
				}
				body.velocity = v;
			}
		}
	}
}
