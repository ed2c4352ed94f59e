// Stand-in for Unity's Bounds (UnityEngine): an axis-aligned box kept as centre and extents.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Bounds {
		Vector3 m_center;
		Vector3 m_extents;

		public Bounds(Vector3 center, Vector3 size) {
			m_center = center;
			m_extents = size * 0.5f;
		}

		public Vector3 center {
			get { return m_center; }
			set { m_center = value; }
		}

		public Vector3 size {
			get { return m_extents * 2f; }
			set { m_extents = value * 0.5f; }
		}

		public Vector3 extents {
			get { return m_extents; }
			set { m_extents = value; }
		}

		public Vector3 min {
			get { return m_center - m_extents; }
			set { SetMinMax(value, max); }
		}

		public Vector3 max {
			get { return m_center + m_extents; }
			set { SetMinMax(min, value); }
		}

		public void SetMinMax(Vector3 min, Vector3 max) {
			m_extents = (max - min) * 0.5f;
			m_center = min + m_extents;
		}

		// Points on the surface count as inside.
		public bool Contains(Vector3 point) {
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		// Boxes that only touch count as intersecting.
		public bool Intersects(Bounds other) {
			Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}

		public void Encapsulate(Vector3 point) {
			SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
		}

		public void Encapsulate(Bounds bounds) {
			Encapsulate(bounds.min);
			Encapsulate(bounds.max);
		}

		// Grows the size by amount on every axis.
		public void Expand(float amount) {
			m_extents += new Vector3(amount, amount, amount) * 0.5f;
		}

		public static bool operator ==(Bounds a, Bounds b) {
			return a.m_center == b.m_center && a.m_extents == b.m_extents;
		}

		public static bool operator !=(Bounds a, Bounds b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			if (!(other is Bounds)) {
				return false;
			}
			Bounds b = (Bounds)other;
			return m_center.Equals(b.m_center) && m_extents.Equals(b.m_extents);
		}

		public override int GetHashCode() {
			return HashCode.Combine(m_center, m_extents);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", m_center, m_extents);
		}
	}
}
