// Stand-in for the Unity engine (not Unity itself): box colliders, bodies that move by their force, rays and contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// An axis-aligned box at its transform's position, sized by its scale.
	public class Collider : Component {
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider { }

	public class MeshCollider : Collider { }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public void AddForce (Vector3 force) => velocity += force * Time.deltaTime;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders () => Engine.scene.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		// The nearest collider along the ray within maxDistance; a box the ray starts inside is skipped.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (Collider c in Colliders()) {
				Vector3 o = ray.origin - c.transform.position, half = c.transform.localScale * 0.5f;
				float near = float.MinValue, far = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					float a = (-System.MathF.Abs(half[i]) - o[i]) / ray.direction[i], b = (System.MathF.Abs(half[i]) - o[i]) / ray.direction[i];
					near = System.MathF.Max(near, System.MathF.Min(a, b));
					far = System.MathF.Min(far, System.MathF.Max(a, b));
				}
				if (near > 0 && near <= far && near <= hitInfo.distance) hitInfo = new RaycastHit { distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}

		// Moves the bodies, then tells both objects of each pair that touches, starts or stops touching.
		internal static void Step () {
			foreach (GameObject g in Engine.scene)
				if (g.GetComponent<Rigidbody>() is Rigidbody r) g.transform.position += r.velocity * Time.deltaTime;
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].gameObject != all[j].gameObject && (all[i].GetComponent<Rigidbody>() != null || all[j].GetComponent<Rigidbody>() != null) && Overlap(all[i], all[j]))
						now.Add((all[i], all[j]));
			foreach (var pair in now) {
				if (!touching.Contains(pair)) Send(pair, "Enter");
				Send(pair, "Stay");
			}
			foreach (var pair in touching.Except(now)) Send(pair, "Exit");
			touching = now;
		}

		static bool Overlap (Collider a, Collider b) {
			Vector3 d = a.transform.position - b.transform.position, s = a.transform.localScale, t = b.transform.localScale;
			for (int i = 0; i < 3; i++)
				if (System.MathF.Abs(d[i]) >= (System.MathF.Abs(s[i]) + System.MathF.Abs(t[i])) / 2) return false;
			return true;
		}

		static void Send ((Collider a, Collider b) pair, string phase) {
			string message = (pair.a.isTrigger || pair.b.isTrigger ? "OnTrigger" : "OnCollision") + phase;
			// Collision messages get the other Collider here, while Unity passes a Collision
			// object to OnCollisionEnter, Stay and Exit; trigger messages get a Collider in both.
			foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(m, message, pair.b);
			foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(m, message, pair.a);
		}
	}
}
