// Stand-in for Unity's Quaternion (UnityEngine): rotations, with Unity's Euler convention
// (degrees; Z first, then X, then Y) and eulerAngles in 0..360.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion Euler(float x, float y, float z) {
			double hx = x * Math.PI / 360.0, hy = y * Math.PI / 360.0, hz = z * Math.PI / 360.0;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// Rotation about Y, times rotation about X, times rotation about Z.
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) {
			return Euler(euler.x, euler.y, euler.z);
		}

		public Vector3 eulerAngles {
			get {
				double n = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
				if (n == 0.0) {
					return Vector3.zero;
				}
				double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
				double m12 = 2.0 * (qy * qz - qw * qx);
				double ax = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
				double ay, az;
				if (Math.Abs(m12) < 0.9999999) {
					ay = Math.Atan2(2.0 * (qx * qz + qw * qy), 1.0 - 2.0 * (qx * qx + qy * qy));
					az = Math.Atan2(2.0 * (qx * qy + qw * qz), 1.0 - 2.0 * (qx * qx + qz * qz));
				} else {
					// Looking straight up or down: Y and Z turn about the same axis, so put it all in Y.
					ay = Math.Atan2(-2.0 * (qx * qz - qw * qy), 1.0 - 2.0 * (qy * qy + qz * qz));
					az = 0.0;
				}
				return new Vector3(Degrees360(ax), Degrees360(ay), Degrees360(az));
			}
			set {
				this = Euler(value);
			}
		}

		static float Degrees360(double radians) {
			double d = radians * 180.0 / Math.PI % 360.0;
			if (d < 0.0) {
				d += 360.0;
			}
			float f = (float)(d + 0.0);
			return f >= 360f ? 0f : f;
		}

		// angle in degrees about axis (need not be normalised).
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			if (n == Vector3.zero) {
				return identity;
			}
			double h = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		// The shortest rotation turning direction from into direction to.
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
			Vector3 a = fromDirection.normalized;
			Vector3 b = toDirection.normalized;
			Vector3 axis = Vector3.Cross(a, b);
			if (axis.sqrMagnitude < 1e-12f) {
				if (Vector3.Dot(a, b) >= 0f) {
					return identity;
				}
				axis = Vector3.Cross(a, Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up);
				return AngleAxis(180f, axis);
			}
			return AngleAxis(Vector3.Angle(a, b), axis);
		}

		public static Quaternion Inverse(Quaternion rotation) {
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		public static float Dot(Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		// Applies rhs first, then lhs.
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) {
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y - lhs.x * rhs.z + lhs.y * rhs.w + lhs.z * rhs.x,
				lhs.w * rhs.z + lhs.x * rhs.y - lhs.y * rhs.x + lhs.z * rhs.w,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		// Rotates a point through the rotation matrix of q. An all-zero quaternion
		// (new Quaternion()) leaves the point unchanged.
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
			float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
			return new Vector3(
				(1f - 2f * (yy + zz)) * v.x + 2f * (xy - wz) * v.y + 2f * (xz + wy) * v.z,
				2f * (xy + wz) * v.x + (1f - 2f * (xx + zz)) * v.y + 2f * (yz - wx) * v.z,
				2f * (xz - wy) * v.x + 2f * (yz + wx) * v.y + (1f - 2f * (xx + yy)) * v.z);
		}

		// Nearly the same quaternion (dot above 0.999999), as in Unity.
		public static bool operator ==(Quaternion a, Quaternion b) {
			return Dot(a, b) > 0.999999f;
		}

		public static bool operator !=(Quaternion a, Quaternion b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			if (!(other is Quaternion)) {
				return false;
			}
			Quaternion q = (Quaternion)other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		public override int GetHashCode() {
			return HashCode.Combine(x, y, z, w);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
