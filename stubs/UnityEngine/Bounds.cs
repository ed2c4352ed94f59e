// Stand-in for Unity's Bounds (UnityEngine): an axis-aligned box kept as centre and extents.
using System;
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity's Bounds, this stub has no Contains, Encapsulate, Expand or Intersects.
	/// </summary>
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
