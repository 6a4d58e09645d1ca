// Stand-in for the Unity engine: physics (Rigidbody, ConstantForce, colliders, Collision, Physics); bounds overlap tests each fixed step
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		/// <summary>
		/// Gravity is off by default in this stub, while Unity's Rigidbody has useGravity true by
		/// default.
		/// </summary>
		public bool useGravity;

		// A continuous force: the velocity change of one fixed step.
		public void AddForce(Vector3 force)
		{
			// The velocity changes at once in this stub; Unity applies the force during the next
			// physics step.
			if (mass > 0f)
				velocity += force / mass * Time.fixedDeltaTime;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
	}

	// What OnCollisionEnter/Exit gets: the other side of the contact.
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		sealed class RefComparer : IEqualityComparer<Collider>
		{
			public bool Equals(Collider a, Collider b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Collider c) { return RuntimeHelpers.GetHashCode(c); }
		}

		struct Pair
		{
			public Collider a;
			public Collider b;
			public bool trigger;
		}

		// Pairs touching at the end of the previous step, keyed by the first collider.
		static readonly Dictionary<Collider, List<Pair>> touching = new Dictionary<Collider, List<Pair>>(new RefComparer());

		struct Shape
		{
			public bool box;
			public Vector3 center;
			public float radius;
			public Vector3 min;
			public Vector3 max;
		}

		// Called by the frame loop once per fixed step, after FixedUpdate.
		internal static void Step()
		{
			// The game time of one step.
			float dt = Time.fixedDeltaTime * Time.timeScale;
			foreach (Rigidbody rb in new List<Rigidbody>(EngineLoop.AllComponents<Rigidbody>()))
			{
				ConstantForce cf = rb.GetComponent<ConstantForce>();
				if (cf != null && cf.enabled && rb.mass > 0f)
					rb.velocity += cf.force / rb.mass * dt;
				if (rb.useGravity)
					rb.velocity += gravity * dt;
				// Bodies move by velocity alone in this stub and are never pushed apart on
				// contact; Unity resolves collisions.
				rb.transform.position += rb.velocity * dt;
			}

			List<Collider> colliders = new List<Collider>();
			List<Shape> shapes = new List<Shape>();
			foreach (Collider c in EngineLoop.AllComponents<Collider>())
			{
				if (!c.enabled)
					continue;
				colliders.Add(c);
				shapes.Add(ShapeOf(c));
			}

			List<Pair> began = new List<Pair>();
			Dictionary<Collider, List<Pair>> now = new Dictionary<Collider, List<Pair>>(new RefComparer());
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					// Any two enabled colliders on different objects form a pair here, with or
					// without a Rigidbody; Unity reports contacts only when one side has a
					// Rigidbody.
					if (ReferenceEquals(colliders[i].gameObject, colliders[j].gameObject) || !Overlap(shapes[i], shapes[j]))
						continue;
					Pair p;
					p.a = colliders[i];
					p.b = colliders[j];
					p.trigger = p.a.isTrigger || p.b.isTrigger;
					List<Pair> list;
					if (!now.TryGetValue(p.a, out list))
						now[p.a] = list = new List<Pair>();
					list.Add(p);
					if (!WasTouching(p.a, p.b))
						began.Add(p);
				}
			}

			// Pairs that parted while both colliders are still live (a removed or disabled collider sends nothing).
			List<Pair> ended = new List<Pair>();
			foreach (KeyValuePair<Collider, List<Pair>> kv in touching)
			{
				foreach (Pair p in kv.Value)
				{
					if (IsTouching(now, p.a, p.b) || !Live(p.a) || !Live(p.b))
						continue;
					ended.Add(p);
				}
			}
			touching.Clear();
			foreach (KeyValuePair<Collider, List<Pair>> kv in now)
				touching[kv.Key] = kv.Value;

			// Only Enter and Exit messages are sent in this stub; Unity also sends OnCollisionStay
			// and OnTriggerStay on each step while contact lasts.
			foreach (Pair p in began)
				Send(p, p.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			foreach (Pair p in ended)
				Send(p, p.trigger ? "OnTriggerExit" : "OnCollisionExit");
		}

		static bool WasTouching(Collider a, Collider b)
		{
			return IsTouching(touching, a, b);
		}

		static bool IsTouching(Dictionary<Collider, List<Pair>> set, Collider a, Collider b)
		{
			List<Pair> list;
			if (!set.TryGetValue(a, out list))
				return false;
			foreach (Pair p in list)
				if (ReferenceEquals(p.b, b))
					return true;
			return false;
		}

		static bool Live(Collider c)
		{
			return c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
		}

		// Each side gets the other one; a side destroyed by the first message gets nothing.
		static void Send(Pair p, string message)
		{
			if (Live(p.a) && Live(p.b))
				p.a.gameObject.SendMessage(message, Argument(p.b, p.trigger), SendMessageOptions.DontRequireReceiver);
			if (Live(p.a) && Live(p.b))
				p.b.gameObject.SendMessage(message, Argument(p.a, p.trigger), SendMessageOptions.DontRequireReceiver);
		}

		static object Argument(Collider other, bool trigger)
		{
			if (trigger)
				return other;
			Collision c = new Collision();
			c.collider = other;
			return c;
		}

		static float MaxAbs(Vector3 v)
		{
			return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
		}

		static Shape ShapeOf(Collider c)
		{
			Transform t = c.transform;
			Vector3 scale = t.lossyScale;
			Shape s = new Shape();
			BoxCollider box = c as BoxCollider;
			if (box != null)
			{
				// Boxes stay axis-aligned in this stub, and rotation is ignored; Unity's box
				// colliders turn with their transform.
				Vector3 half = Vector3.Scale(box.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) * 0.5f;
				Vector3 centre = t.TransformPoint(box.center);
				s.box = true;
				s.min = centre - half;
				s.max = centre + half;
				return s;
			}
			SphereCollider sphere = c as SphereCollider;
			CapsuleCollider capsule = c as CapsuleCollider;
			if (sphere != null)
			{
				s.center = t.TransformPoint(sphere.center);
				s.radius = sphere.radius * MaxAbs(scale);
			}
			else if (capsule != null)
			{
				s.center = t.TransformPoint(capsule.center);
				// Height is ignored in this stub, so a capsule is tested as a sphere of its
				// radius, unlike Unity.
				s.radius = capsule.radius * MaxAbs(scale);
			}
			else
			{
				s.center = t.position;
				s.radius = 0.5f * MaxAbs(scale);
			}
			return s;
		}

		static bool Overlap(Shape a, Shape b)
		{
			if (a.box && b.box)
				return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
			if (a.box)
				return SphereBox(b, a);
			if (b.box)
				return SphereBox(a, b);
			float r = a.radius + b.radius;
			return (a.center - b.center).sqrMagnitude < r * r;
		}

		static bool SphereBox(Shape sphere, Shape box)
		{
			Vector3 closest = Vector3.Max(box.min, Vector3.Min(box.max, sphere.center));
			return (closest - sphere.center).sqrMagnitude < sphere.radius * sphere.radius;
		}
	}
}
