// Stand-in for the Unity engine: 2D physics with one box per collider (centre = position, size = localScale), no rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;
		public bool isKinematic;
		internal Vector2 force;
		internal Vector2? target;

		public void AddForce (Vector2 force) => this.force += force;

		public void MovePosition (Vector2 position) => target = position;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0, -9.81f);
		const float friction = 0.4f, contactOffset = 0.01f;
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		// true when the segment from start to end crosses the box of a collider on a layer of layerMask
		public static bool Linecast (Vector2 start, Vector2 end, int layerMask)
		{
			foreach (Collider2D c in GameObject.All<Collider2D> ())
			{
				Vector3 centre = c.transform.position, size = c.transform.localScale;
				float t0 = 0, t1 = 1;
				if ((layerMask & 1 << c.gameObject.layer) != 0 && Clip (start.x, end.x, centre.x, size.x, ref t0, ref t1)
					&& Clip (start.y, end.y, centre.y, size.y, ref t0, ref t1))
					return true;
			}
			return false;
		}

		// narrows t0..t1 to the part of the segment a..b inside centre +- size / 2 on one axis
		static bool Clip (float a, float b, float centre, float size, ref float t0, ref float t1)
		{
			float low = centre - size / 2 - a, high = centre + size / 2 - a, d = b - a;
			if (d == 0)
				return low <= 0 && high >= 0;
			t0 = Math.Max (t0, Math.Min (low / d, high / d));
			t1 = Math.Min (t1, Math.Max (low / d, high / d));
			return t0 <= t1;
		}

		// how deep the two boxes overlap on each axis (negative: the gap)
		static Vector2 Overlap (Collider2D p, Collider2D q)
		{
			Vector3 d = p.transform.position - q.transform.position, size = p.transform.localScale + q.transform.localScale;
			return new Vector2 (size.x / 2 - Mathf.Abs (d.x), size.y / 2 - Mathf.Abs (d.y));
		}

		static bool Moves (Collider2D c) => c.rigidbody2D != null && !c.rigidbody2D.isKinematic;

		// one step: bodies move, are pushed out of what they hit, then contacts send their messages
		internal static void Step ()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody2D body in GameObject.All<Rigidbody2D> ())
			{
				Transform t = body.transform;
				if (body.target != null)
					t.position = new Vector3 (body.target.Value.x, body.target.Value.y, t.position.z);
				else if (!body.isKinematic)
				{
					body.velocity += (body.force * (1 / body.mass) + gravity * body.gravityScale) * dt;
					t.position += new Vector3 (body.velocity.x, body.velocity.y, 0) * dt;
				}
				body.target = null;
				body.force = new Vector2 ();
			}
			List<Collider2D> colliders = GameObject.All<Collider2D> ();
			foreach (Collider2D p in colliders.Where (Moves))
				foreach (Collider2D q in colliders)
					if (p.gameObject != q.gameObject && !p.isTrigger && !q.isTrigger)
						PushOut (p, q);

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D p = colliders[i], q = colliders[j];
					Vector2 o = Overlap (p, q);
					if (!(Moves (p) || Moves (q)) || o.x < -contactOffset || o.y < -contactOffset)
						continue;
					now.Add ((p, q));
					// Triggers get only stay and exit messages here, and solid contacts only
					// enter. Unity also sends OnTriggerEnter2D, OnCollisionStay2D and
					// OnCollisionExit2D.
					if (p.isTrigger || q.isTrigger)
						Send ("OnTriggerStay2D", p, q);
					else if (!touching.Contains ((p, q)))
						Send ("OnCollisionEnter2D", p, q);
				}
			foreach ((Collider2D p, Collider2D q) in touching)
				if (!now.Contains ((p, q)) && (p.isTrigger || q.isTrigger))
					Send ("OnTriggerExit2D", p, q);
			touching = now;
		}

		// pushes p's body out of q along the shallowest axis; it loses its velocity into q, and by friction on top of q
		static void PushOut (Collider2D p, Collider2D q)
		{
			Rigidbody2D body = p.rigidbody2D;
			Vector2 o = Overlap (p, q);
			Vector3 d = body.transform.position - q.transform.position;
			if (o.x <= 0 || o.y <= 0)
				return;
			if (o.x < o.y)
			{
				body.transform.position += new Vector3 (Mathf.Sign (d.x) * o.x, 0, 0);
				if (body.velocity.x * d.x < 0)
					body.velocity.x = 0;
			}
			else
			{
				body.transform.position += new Vector3 (0, Mathf.Sign (d.y) * o.y, 0);
				if (body.velocity.y * d.y < 0)
				{
					if (d.y > 0)
						body.velocity.x = Mathf.Sign (body.velocity.x) * Math.Max (0, Mathf.Abs (body.velocity.x) + friction * body.velocity.y);
					body.velocity.y = 0;
				}
			}
		}

		// sends the message to the scripts of both objects, each with the other's collider, or a collision with it
		static void Send (string message, Collider2D p, Collider2D q)
		{
			foreach ((Collider2D self, Collider2D other) in new[] { (p, q), (q, p) })
				foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour> ())
					script.Send (message, message == "OnCollisionEnter2D" ? new Collision2D { gameObject = other.gameObject } : other);
		}
	}
}
