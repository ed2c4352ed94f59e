// Stand-in for Unity's Collider, BoxCollider, SphereCollider and Collision (UnityEngine): shapes placed by
// their object's transform, with world bounds and ray casts. Physics pairs them each fixed step and pushes a
// moving body out of a solid collider without a body, and no other.
using System;

namespace UnityEngine {

	public class Collider : Component {

		private bool enabledFlag = true;

		private bool trigger;

		internal Collider() {
			Physics.Register(this);
		}

		public bool enabled {
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		public bool isTrigger {
			get { return trigger; }
			set { trigger = value; }
		}

		/// The Rigidbody on this object or the nearest ancestor that has one.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}

		/// The world-space box around the shape.
		public Bounds bounds {
			get { return WorldBounds(); }
		}

		/// A ray starting inside the shape does not hit it, as in Unity.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float at;
			Vector3 normal;
			if (!Intersect(ray, out at, out normal) || at > distance) {
				return false;
			}
			hitInfo.collider = this;
			hitInfo.distance = at;
			hitInfo.point = ray.GetPoint(at);
			hitInfo.normal = normal;
			return true;
		}

		/// Enabled, on an active object in the world, and not destroyed.
		internal bool Live {
			get { return !destroyed && enabledFlag && gameObject != null && gameObject.activeInHierarchy; }
		}

		internal virtual Bounds WorldBounds() {
			return new Bounds(transform.position, Vector3.zero);
		}

		/// Where the ray enters the shape (distance along the ray) and the surface normal there.
		internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal) {
			distance = 0f;
			normal = Vector3.zero;
			return false;
		}

		internal static Vector3 Abs(Vector3 v) {
			return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		}
	}

	public class BoxCollider : Collider {

		private Vector3 boxCenter = Vector3.zero;

		private Vector3 boxSize = Vector3.one;

		/// In the object's local space.
		public Vector3 center {
			get { return boxCenter; }
			set { boxCenter = value; }
		}

		/// In the object's local space.
		public Vector3 size {
			get { return boxSize; }
			set { boxSize = value; }
		}

		// The box in the world: centre, its three axes and the half size along each.
		private void Place(out Vector3 c, out Vector3 ax, out Vector3 ay, out Vector3 az, out Vector3 half) {
			Transform t = transform;
			Quaternion q = t.rotation;
			c = t.TransformPoint(boxCenter);
			ax = q * Vector3.right;
			ay = q * Vector3.up;
			az = q * Vector3.forward;
			half = Abs(Vector3.Scale(boxSize, t.lossyScale)) * 0.5f;
		}

		internal override Bounds WorldBounds() {
			Vector3 c, ax, ay, az, half;
			Place(out c, out ax, out ay, out az, out half);
			Vector3 extents = Abs(ax) * half.x + Abs(ay) * half.y + Abs(az) * half.z;
			return new Bounds(c, extents * 2f);
		}

		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal) {
			Vector3 c, ax, ay, az, half;
			Place(out c, out ax, out ay, out az, out half);
			float enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			normal = Vector3.zero;
			distance = 0f;
			Vector3 offset = ray.origin - c;
			for (int i = 0; i < 3; i++) {
				Vector3 axis = i == 0 ? ax : (i == 1 ? ay : az);
				float e = i == 0 ? half.x : (i == 1 ? half.y : half.z);
				float o = Vector3.Dot(offset, axis);
				float d = Vector3.Dot(ray.direction, axis);
				if (Math.Abs(d) < 1e-8f) {
					if (o < -e || o > e) {
						return false;
					}
					continue;
				}
				float near = (-e - o) / d;
				float far = (e - o) / d;
				if (near > far) {
					float swap = near;
					near = far;
					far = swap;
				}
				if (near > enter) {
					enter = near;
					normal = d > 0f ? -axis : axis;
				}
				if (far < exit) {
					exit = far;
				}
				if (enter > exit) {
					return false;
				}
			}
			if (enter < 0f) {
				return false;
			}
			distance = enter;
			return true;
		}
	}

	public class SphereCollider : Collider {

		private Vector3 sphereCenter = Vector3.zero;

		private float sphereRadius = 0.5f;

		/// In the object's local space.
		public Vector3 center {
			get { return sphereCenter; }
			set { sphereCenter = value; }
		}

		/// In the object's local space; the largest axis of the world scale scales it.
		public float radius {
			get { return sphereRadius; }
			set { sphereRadius = value; }
		}

		private void Place(out Vector3 c, out float r) {
			Vector3 scale = Abs(transform.lossyScale);
			c = transform.TransformPoint(sphereCenter);
			r = Math.Abs(sphereRadius) * Math.Max(scale.x, Math.Max(scale.y, scale.z));
		}

		internal override Bounds WorldBounds() {
			Vector3 c;
			float r;
			Place(out c, out r);
			return new Bounds(c, new Vector3(r, r, r) * 2f);
		}

		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal) {
			Vector3 c;
			float r;
			Place(out c, out r);
			distance = 0f;
			normal = Vector3.zero;
			Vector3 offset = ray.origin - c;
			float b = Vector3.Dot(offset, ray.direction);
			float inside = offset.sqrMagnitude - r * r;
			if (inside <= 0f) {
				return false;
			}
			float disc = b * b - inside;
			if (b > 0f || disc < 0f) {
				return false;
			}
			distance = -b - (float)Math.Sqrt(disc);
			normal = r > 0f ? (ray.GetPoint(distance) - c) / r : -ray.direction;
			return true;
		}
	}

	/// What an OnCollisionEnter receiver is told about the other side.
	public class Collision {

		private readonly Collider other;

		private readonly Rigidbody otherBody;

		internal Collision(Collider other, Rigidbody otherBody) {
			this.other = other;
			this.otherBody = otherBody;
		}

		public Collider collider {
			get { return other; }
		}

		/// The other side's Rigidbody, or null.
		public Rigidbody rigidbody {
			get { return otherBody; }
		}

		/// The other side's Rigidbody object when it has one, else its collider's object.
		public GameObject gameObject {
			get { return otherBody != null ? otherBody.gameObject : other.gameObject; }
		}
	}
}
