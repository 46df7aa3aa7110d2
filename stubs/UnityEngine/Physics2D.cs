// Stand-in for the Unity engine, not the engine itself: 2D colliders around the transform's position, rays, bodies and contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		internal Vector2 center { get { return transform.position; } }

		/// <summary>Distance along a unit direction at which the ray enters, 0 when it starts inside; null on a miss.</summary>
		internal abstract float? Enter(Vector2 origin, Vector2 direction);

		/// <summary>The point of this collider nearest to p.</summary>
		internal abstract Vector2 Closest(Vector2 p);
	}

	public class BoxCollider2D : Collider2D
	{
		/// <summary>
		/// The box is axis-aligned around the transform's position. The transform's rotation and
		/// scale are not applied, unlike in Unity.
		/// </summary>
		public Vector2 size { get; set; } = Vector2.one;

		internal override float? Enter(Vector2 origin, Vector2 direction)
		{
			Vector2 min = center - size / 2, max = center + size / 2;
			float near = 0, far = float.PositiveInfinity;
			float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(d[i]) < 1e-6f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return null;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : (float?)null;
		}

		internal override Vector2 Closest(Vector2 p)
		{
			Vector2 min = center - size / 2, max = center + size / 2;
			return new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override float? Enter(Vector2 origin, Vector2 direction)
		{
			Vector2 m = origin - center;
			float b = Vector2.Dot(m, direction), c = Vector2.Dot(m, m) - radius * radius;
			if (c <= 0) return 0;
			float disc = b * b - c;
			if (b > 0 || disc < 0) return null;
			return -b - (float)Math.Sqrt(disc);
		}

		internal override Vector2 Closest(Vector2 p)
		{
			Vector2 d = p - center;
			return d.magnitude <= radius ? p : center + d.normalized * radius;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	/// <summary>Gravity × gravityScale and velocity move the body each step.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		/// <summary>
		/// This is stored only: the step never rotates a body.
		/// </summary>
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		internal static readonly Dictionary<Collider2D, HashSet<Collider2D>> contacts = new Dictionary<Collider2D, HashSet<Collider2D>>();

		static List<Collider2D> Colliders()
		{
			return Host.objects.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
		}

		/// <summary>The project's layer collision matrix: bodies pass through colliders of an ignored layer pair.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			// Passing false removes nothing, so a pair once ignored stays ignored. In Unity, false
			// makes the pair collide again.
			if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
		}

		/// <summary>Every collider the ray meets, nearest first; one holding the origin at 0.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			Vector2 d = direction.normalized;
			return Colliders().Select(c => new { c, t = c.Enter(origin, d) })
				.Where(h => h.t.HasValue && h.t.Value <= distance)
				.OrderBy(h => h.t.Value)
				.Select(h => new RaycastHit2D { collider = h.c }).ToArray();
		}

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
		{
			return RaycastAll(start, end - start, (end - start).magnitude);
		}

		/// <summary>Moves each body, pushes it out of the solid colliders it meets and sends the new contacts.</summary>
		internal static void Step(float dt)
		{
			var colliders = Colliders();
			foreach (var body in Host.objects.SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
			{
				body.velocity += gravity * body.gravityScale * dt;
				body.transform.position = (Vector2)body.transform.position + body.velocity * dt;
				foreach (var own in body.GetComponents<Collider2D>())
				{
					var touching = new HashSet<Collider2D>();
					foreach (var other in colliders.Where(c => c.gameObject != body.gameObject && !ignored.Contains((c.gameObject.layer, body.gameObject.layer))))
					{
						Vector2 c = own.center, p = other.Closest(c);
						Vector2 reach = p - c;
						float depth = own is CircleCollider2D circle ? circle.radius - reach.magnitude : BoxDepth((BoxCollider2D)own, other, ref reach);
						if (depth <= 0) continue;
						touching.Add(other);
						if (!other.isTrigger && !own.isTrigger)
						{
							Vector2 n = reach.magnitude > 0 ? reach.normalized : Vector2.up * -1;
							body.transform.position = (Vector2)body.transform.position - n * depth;
							if (Vector2.Dot(body.velocity, n) > 0) body.velocity -= n * Vector2.Dot(body.velocity, n);
						}
						// Only Enter messages are sent, once when a contact first appears. Unity
						// also sends Stay and Exit messages.
						if (contacts.TryGetValue(own, out var before) && before.Contains(other)) continue;
						// Triggers also get a Collision2D here, where Unity passes the other
						// Collider2D to OnTriggerEnter2D.
						string message = other.isTrigger || own.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
						foreach (var m in body.GetComponents<MonoBehaviour>()) Host.Send(m, message, new Collision2D { gameObject = other.gameObject });
						foreach (var m in other.GetComponents<MonoBehaviour>()) Host.Send(m, message, new Collision2D { gameObject = body.gameObject });
					}
					contacts[own] = touching;
				}
			}
		}

		static float BoxDepth(BoxCollider2D own, Collider2D other, ref Vector2 reach)
		{
			Vector2 c = own.center, p = other.Closest(c), half = own.size / 2;
			float dx = half.x - Math.Abs(p.x - c.x), dy = half.y - Math.Abs(p.y - c.y);
			if (dx <= 0 || dy <= 0) return 0;
			reach = dx < dy ? new Vector2(Math.Sign(p.x - c.x), 0) : new Vector2(0, Math.Sign(p.y - c.y));
			return Math.Min(dx, dy);
		}
	}
}
