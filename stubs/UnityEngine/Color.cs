// Stand-in for Unity's Color (UnityEngine): RGBA in floats, not clamped (as in Unity).
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

		// Approximate, like Unity's (closer than 1e-5 as a 4D vector).
		public static bool operator ==(Color x, Color y) {
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 9.999999e-11f;
		}

		public static bool operator !=(Color x, Color y) {
			return !(x == y);
		}

		public override bool Equals(object other) {
			if (!(other is Color)) {
				return false;
			}
			Color c = (Color)other;
			return r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		}

		public override int GetHashCode() {
			return HashCode.Combine(r, g, b, a);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}
