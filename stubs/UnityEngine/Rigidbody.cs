// Stand-in for Unity's Rigidbody, RigidbodyConstraints and ForceMode (UnityEngine): a body that Physics
// moves each fixed step by its velocity, with gravity and the forces added since the last step. Frozen axes
// keep still. Bodies pass through each other; Physics stops one only at a solid collider without a body.
// Torque turns it a little, taking the mass as its inertia.
using System;

namespace UnityEngine {

	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public enum ForceMode {
		Force = 0,
		Acceleration = 5,
		Impulse = 1
	}

	public class Rigidbody : Component {

		// Unity's defaults: angular drag and the largest turning speed in radians a second.
		private const float AngularDrag = 0.05f;
		private const float MaxAngularVelocity = 7f;

		private Vector3 linearVelocity = Vector3.zero;
		private Vector3 spin = Vector3.zero;
		private float bodyMass = 1f;
		private bool gravity = true;
		private bool kinematic;
		private RigidbodyConstraints frozen = RigidbodyConstraints.None;
		private Vector3 massCenter = Vector3.zero;

		// Added since the last step: accelerations (per second) and sudden velocity changes.
		private Vector3 pushAcceleration;
		private Vector3 pushChange;
		private Vector3 turnAcceleration;
		private Vector3 turnChange;

		internal Rigidbody() {
			Physics.Register(this);
		}

		public Vector3 velocity {
			get { return linearVelocity; }
			set { linearVelocity = value; }
		}

		public float mass {
			get { return bodyMass; }
			set { bodyMass = Math.Max(value, 1e-7f); }
		}

		public bool useGravity {
			get { return gravity; }
			set { gravity = value; }
		}

		/// A kinematic body is neither moved by Physics nor pushed by forces.
		public bool isKinematic {
			get { return kinematic; }
			set { kinematic = value; }
		}

		public RigidbodyConstraints constraints {
			get { return frozen; }
			set { frozen = value; }
		}

		/// In the object's local space.
		public Vector3 centerOfMass {
			get { return massCenter; }
			set { massCenter = value; }
		}

		public void AddForce(Vector3 force) {
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode) {
			switch (mode) {
				case ForceMode.Force: pushAcceleration += force / bodyMass; break;
				case ForceMode.Acceleration: pushAcceleration += force; break;
				case ForceMode.Impulse: pushChange += force / bodyMass; break;
				default: pushChange += force; break;
			}
		}

		public void AddTorque(Vector3 torque, ForceMode mode) {
			switch (mode) {
				case ForceMode.Force: turnAcceleration += torque / bodyMass; break;
				case ForceMode.Acceleration: turnAcceleration += torque; break;
				case ForceMode.Impulse: turnChange += torque / bodyMass; break;
				default: turnChange += torque; break;
			}
		}

		public void AddTorque(float x, float y, float z) {
			AddTorque(new Vector3(x, y, z), ForceMode.Force);
		}

		/// A push away from the explosion, falling off linearly to nothing at the radius (a radius of 0
		/// reaches everywhere at full strength); upwardsModifier moves the explosion down for the direction.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) {
			Vector3 centre = transform.position + transform.rotation * massCenter;
			float distance = Vector3.Distance(centre, explosionPosition);
			if (explosionRadius > 0f && distance > explosionRadius) {
				return;
			}
			Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
			Vector3 direction = (centre - from).normalized;
			if (direction == Vector3.zero) {
				direction = Vector3.up;
			}
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			AddForce(direction * (explosionForce * falloff), mode);
		}

		/// One fixed step: velocity from gravity and forces, then the move; forces are used up either way.
		internal void Integrate(float dt, Vector3 gravityAcceleration, bool live) {
			if (live && !kinematic) {
				Vector3 acceleration = pushAcceleration + (gravity ? gravityAcceleration : Vector3.zero);
				linearVelocity = Keep(linearVelocity + acceleration * dt + pushChange, RigidbodyConstraints.FreezePositionX);
				spin = Keep(spin + turnAcceleration * dt + turnChange, RigidbodyConstraints.FreezeRotationX);
				spin *= Math.Max(0f, 1f - AngularDrag * dt);
				if (spin.magnitude > MaxAngularVelocity) {
					spin = spin.normalized * MaxAngularVelocity;
				}
				if (linearVelocity != Vector3.zero) {
					transform.position += linearVelocity * dt;
				}
				float angle = spin.magnitude * dt * Mathf.Rad2Deg;
				if (angle > 0f) {
					transform.rotation = Quaternion.AngleAxis(angle, spin) * transform.rotation;
				}
			}
			pushAcceleration = pushChange = turnAcceleration = turnChange = Vector3.zero;
		}

		// Zeroes the parts along frozen axes; firstAxis is the X flag of the position or rotation group.
		private Vector3 Keep(Vector3 v, RigidbodyConstraints firstAxis) {
			int flags = (int)frozen / (int)firstAxis;
			return new Vector3((flags & 1) != 0 ? 0f : v.x, (flags & 2) != 0 ? 0f : v.y, (flags & 4) != 0 ? 0f : v.z);
		}
	}
}
