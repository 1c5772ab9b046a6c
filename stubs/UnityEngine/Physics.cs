// Stand-in for the engine's physics: box colliders from each object's world position and scale,
// rigidbodies with gravity, forces and z spin, and trigger and collision messages. No collision
// response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1;

		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void MovePosition(Vector3 p) => transform.position = p;
		public void AddForce(Vector3 force) => velocity += force * (Time.fixedDeltaTime / mass);
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		/// <summary>
		/// Divides by mass and changes only the stored spin, where Unity divides torque by the
		/// body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) => angularVelocity += torque * (Time.fixedDeltaTime / mass);
		public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled { get => _enabled; set => _enabled = value; }
		/// <summary>
		/// A unit box scaled by the object's world scale and centred on its position, where Unity
		/// sizes bounds from the collider's actual shape.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	internal static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		const float gravity = -9.81f;

		internal static void Reset() => touching.Clear();

		internal static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject g in Engine.sceneObjects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider col && col._enabled && !col.destroyed) list.Add(col);
			return list;
		}

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (GameObject g in Engine.sceneObjects.ToArray())
			{
				Rigidbody rb = g.rigidbody;
				if (!rb || rb.isKinematic || !g.activeInHierarchy) continue;
				if (rb.useGravity) rb.velocity += new Vector3(0, gravity * dt, 0);
				g.transform.position += rb.velocity * dt;
				Vector3 e = g.transform.localEulerAngles;
				g.transform.localEulerAngles = new Vector3(e.x, e.y, e.z + rb.angularVelocity.z * dt * Mathf.Rad2Deg);
			}

			List<Collider> cols = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
					if ((!ra && !rbb) || ra == rbb || !a.bounds.Intersects(b.bounds)) continue;
					var pair = (a, b);
					now.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger;
					bool entered = !touching.Contains(pair);
					if (trigger)
					{
						string msg = entered ? "OnTriggerEnter" : "OnTriggerStay";
						Send(a, msg, b); Send(b, msg, a);
					}
					else if (entered && ((ra && !ra.isKinematic) || (rbb && !rbb.isKinematic)))
					{
						// Only a first contact between non-trigger colliders sends a message here;
						// Unity also sends OnCollisionStay and OnCollisionExit.
						Send(a, "OnCollisionEnter", new Collision { collider = b });
						Send(b, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
				if ((a.isTrigger || b.isTrigger) && a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				{
					Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a);
				}
			touching = now;
		}

		static void Send(Collider to, string method, object value)
		{
			if (!to || !to.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken) Engine.Call(mb, method, value);
		}
	}
}
