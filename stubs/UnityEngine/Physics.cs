// Stand-in for the Unity engine's physics, in its plain form: no gravity and no contact response.
// Forces move bodies, colliders are world boxes, and overlaps give trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public void AddForce(Vector3 f, ForceMode m) { velocity += Change(f, m); }
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		/// <summary>
		/// Torque is divided by mass alone, while Unity divides it by the body's inertia tensor, so
		/// spin here does not depend on the body's shape or size.
		/// </summary>
		public void AddTorque(Vector3 t, ForceMode m) { angularVelocity += Change(t, m); }
		public void AddForceAtPosition(Vector3 f, Vector3 p) { AddForceAtPosition(f, p, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode m)
		{
			AddForce(f, m);
			AddTorque(Vector3.Cross(p - worldCenterOfMass, f), m);
		}
		public void AddExplosionForce(float force, Vector3 at, float radius, float up, ForceMode m)
		{
			Vector3 d = worldCenterOfMass - at;
			float dist = d.magnitude;
			if (radius > 0 && dist > radius) return;
			float k = radius > 0 ? 1 - dist / radius : 1;
			// Unity lifts bodies by moving the apparent explosion point down by the upwards
			// amount; here that amount is added to the unit direction instead, which gives a
			// different angle.
			Vector3 dir = (d.normalized + Vector3.up * up).normalized;
			AddForce(dir * force * k, m);
		}
		Vector3 Change(Vector3 f, ForceMode m)
		{
			float dt = Time.fixedDeltaTime;
			switch (m)
			{
				case ForceMode.Force: return f * dt / mass;
				case ForceMode.Acceleration: return f * dt;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}
		internal void Step(float dt)
		{
			velocity *= Mathf.Clamp01(1 - drag * dt);
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Bounds Local() { return new Bounds(Vector3.zero, Vector3.one); }
		// The world box around the local box as the transform places it.
		public Bounds bounds
		{
			get
			{
				Bounds l = Local();
				var b = new Bounds(transform.TransformPoint(l.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(l.center + Vector3.Scale(l.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
				return b;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds Local() { return new Bounds(center, size); }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override Bounds Local()
		{
			var m = sharedMesh ?? GetComponent<MeshFilter>()?.sharedMesh;
			return m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.zero);
		}
	}

	public struct WheelHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, steerAngle, mass = 20;
		public Vector3 center;
		internal override Bounds Local() { return new Bounds(center, Vector3.one * radius * 2); }
		// A ray down from the wheel, within its radius and suspension, that does not hit its own body.
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default;
			Vector3 o = transform.TransformPoint(center);
			var body = attachedRigidbody;
			foreach (var h in Physics.RaycastAll(o, -transform.up, radius + suspensionDistance))
			{
				if (body != null && h.collider.attachedRigidbody == body) continue;
				hit.point = h.point; hit.normal = h.normal; hit.collider = h.collider;
				if (body != null)
				{
					Vector3 v = body.velocity + Vector3.Cross(body.angularVelocity, o - body.worldCenterOfMass);
					hit.sidewaysSlip = Vector3.Dot(v, transform.right);
				}
				return true;
			}
			return false;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform { get { return rigidbody ? rigidbody.transform : collider?.transform; } }
		public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
	}

	public struct JointMotor
	{
		public float targetVelocity, force;
		public bool freeSpin;
	}

	public class HingeJoint : Component
	{
		public JointMotor motor;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Physics() { Host.HostReset += () => touching.Clear(); }

		static List<Collider> All() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList(); }

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 dir, float max = float.PositiveInfinity)
		{
			dir = dir.normalized;
			var hits = new List<RaycastHit>();
			foreach (var c in All())
			{
				// Triggers never stop a ray here, while Unity's queries hit triggers unless
				// Physics.queriesHitTriggers is turned off.
				if (c.isTrigger) continue;
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue; // a ray that starts inside a box does not hit it
				if (!Slab(origin, dir, b, out float d, out Vector3 n) || d > max) continue;
				hits.Add(new RaycastHit { point = origin + dir * d, normal = n, distance = d, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool Slab(Vector3 o, Vector3 d, Bounds b, out float t, out Vector3 n)
		{
			float tmin = 0, tmax = float.PositiveInfinity;
			n = Vector3.zero;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < b.min[i] || o[i] > b.max[i]) return false;
					continue;
				}
				float a = (b.min[i] - o[i]) / d[i], c = (b.max[i] - o[i]) / d[i];
				float near = Math.Min(a, c), far = Math.Max(a, c);
				if (near > tmin) { tmin = near; n = Vector3.zero; n[i] = -Math.Sign(d[i]); }
				tmax = Math.Min(tmax, far);
				if (tmin > tmax) return false;
			}
			t = tmin;
			return true;
		}

		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit) { return Raycast(origin, dir, out hit, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float max)
		{
			var all = RaycastAll(origin, dir, max);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}

		public static Collider[] OverlapSphere(Vector3 p, float r)
		{
			return All().Where(c =>
			{
				Bounds b = c.bounds;
				Vector3 q = new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
				return (q - p).sqrMagnitude <= r * r;
			}).ToArray();
		}

		// One physics step: bodies move, then each pair of overlapping boxes with a body among them is told.
		internal static void Step(float dt)
		{
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(dt);
			var cols = All();
			var boxes = cols.Select(c => c.bounds).ToList();
			var bodies = cols.Select(c => c.attachedRigidbody).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var hits = new Dictionary<(Component, Component), List<ContactPoint>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null || ra == rb || !boxes[i].Intersects(boxes[j])) continue;
					now.Add((a, b));
					bool fresh = !touching.Contains((a, b));
					// Unlike Unity, no OnTriggerExit, OnCollisionStay or OnCollisionExit is ever
					// sent; a pair that stops overlapping just drops out of touching.
					if (a.isTrigger || b.isTrigger)
					{
						if (fresh) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
						Tell(a, "OnTriggerStay", b); Tell(b, "OnTriggerStay", a);
					}
					else if (fresh)
					{
						Bounds ab = boxes[i], bb = boxes[j];
						Vector3 p = (Vector3.Max(ab.min, bb.min) + Vector3.Min(ab.max, bb.max)) / 2;
						// One collision for each pair of bodies (or lone colliders), a contact for each pair of boxes.
						Component ka = (Component)ra ?? a, kb = (Component)rb ?? b;
						if (hits.ContainsKey((kb, ka))) (a, b, ka, kb, ab, bb) = (b, a, kb, ka, bb, ab);
						if (!hits.TryGetValue((ka, kb), out var list)) hits[(ka, kb)] = list = new List<ContactPoint>();
						list.Add(new ContactPoint { point = p, normal = (ab.center - bb.center).normalized, thisCollider = a, otherCollider = b });
					}
				}
			touching = now;
			foreach (var list in hits.Values)
			{
				Collider a = list[0].thisCollider, b = list[0].otherCollider;
				Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
				Vector3 rel = (ra ? ra.velocity : Vector3.zero) - (rb ? rb.velocity : Vector3.zero);
				var back = list.Select(c => new ContactPoint { point = c.point, normal = -c.normal, thisCollider = c.otherCollider, otherCollider = c.thisCollider });
				Tell(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = rel, contacts = list.ToArray() });
				Tell(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = -rel, contacts = back.ToArray() });
			}
		}

		static void Tell(Collider c, string m, object arg)
		{
			if (c.destroyed) return;
			// Only enabled behaviours are told, while Unity also sends trigger and collision
			// messages to disabled MonoBehaviours on active objects.
			foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.running) b.Call(m, arg, true);
			var body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject)
				foreach (var b in body.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.running) b.Call(m, arg, true);
		}
	}
}
