// Stand-in for Unity's Vector3 (UnityEngine): a 3D vector with Unity's operators and helpers.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		// Vectors shorter than 1e-5 normalise to zero, as in Unity.
		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public void Normalize() {
			this = normalized;
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		// Angle in degrees between two directions, 0..180.
		public static float Angle(Vector3 from, Vector3 to) {
			float d = Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f);
			return (float)Math.Acos(d) * Mathf.Rad2Deg;
		}

		// t is clamped to 0..1.
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) {
			t = Mathf.Clamp01(t);
			return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 diff = target - current;
			float dist = diff.magnitude;
			if (dist <= maxDistanceDelta || dist == 0f) {
				return target;
			}
			return current + diff / dist * maxDistanceDelta;
		}

		// Turns current's direction toward target's by at most maxRadiansDelta (a negative value turns
		// away, stopping when opposite) and moves its length toward target's by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float curMag = current.magnitude;
			float tgtMag = target.magnitude;
			if (curMag < 1e-5f || tgtMag < 1e-5f) {
				return MoveTowards(current, target, maxMagnitudeDelta);
			}
			Vector3 a = current / curMag;
			Vector3 b = target / tgtMag;
			double dot = Math.Max(-1.0, Math.Min(1.0, (double)Dot(a, b)));
			double angle = Math.Acos(dot);
			double turn = maxRadiansDelta >= 0f ? Math.Min(maxRadiansDelta, angle) : Math.Max(maxRadiansDelta, angle - Math.PI);
			Vector3 perp = b - a * (float)dot;
			if (perp.sqrMagnitude < 1e-10f) {
				// Parallel or opposite: any axis at right angles will do.
				perp = Cross(a, Math.Abs(a.x) < 0.9f ? right : up);
			}
			perp = perp.normalized;
			Vector3 dir = a * (float)Math.Cos(turn) + perp * (float)Math.Sin(turn);
			return dir * Mathf.MoveTowards(curMag, tgtMag, maxMagnitudeDelta);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		// Equal when closer than 1e-5, as in Unity; Equals is exact.
		public static bool operator ==(Vector3 a, Vector3 b) {
			return (a - b).sqrMagnitude < 9.999999e-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			if (!(other is Vector3)) {
				return false;
			}
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode() {
			return HashCode.Combine(x, y, z);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
}
