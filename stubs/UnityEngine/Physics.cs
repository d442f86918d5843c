// A plain stand-in for the Unity engine, not the engine: boxes that overlap, bodies that move by their
// velocity and agents that walk straight to their destination. No gravity fall, no collision response.
using System;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;

		// The world box, from the box's center, size and scale; rotation is ignored.
		internal Vector3 min => Box(-0.5f);
		internal Vector3 max => Box(0.5f);

		Vector3 Box (float side) {
			var box = (BoxCollider)this;
			Vector3 scale = transform.lossyScale;
			return transform.position + Vector3.Scale(scale, box.center) + Vector3.Scale(scale, box.size) * side;
		}

		internal static bool Overlap ((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) => a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component {
		public bool isKinematic, useGravity = true;
		public Vector3 velocity;

		public void AddForce (Vector3 force) { velocity += force * Time.deltaTime; }
	}

	public static class Physics {
		// The colliders on the mask's layers whose box touches the sphere.
		public static Collider[] OverlapSphere (Vector3 p, float radius, int mask) => Object.FindObjectsOfType<Collider>().Where(c => (mask >> c.gameObject.layer & 1) == 1 && Vector3.Distance(p, Nearest(c, p)) <= radius).ToArray();

		static Vector3 Nearest (Collider c, Vector3 p) {
			Vector3 min = c.min, max = c.max;
			return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
		}
	}

	public class NavMeshAgent : Component {
		public float speed = 3.5f;
		Vector3 target;
		bool hasPath;

		public Vector3 destination {
			get => target;
			set { target = value; hasPath = true; }
		}

		public bool SetDestination (Vector3 d) {
			destination = d;
			return true;
		}

		// The distance left, 0 while it has no destination.
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0;

		internal void Move () {
			float step = speed * Time.deltaTime;
			if (remainingDistance == 0) return;
			transform.LookAt(target);
			transform.position = remainingDistance <= step ? target : transform.position + (target - transform.position).normalized * step;
		}
	}
}
