// Stand-in for Unity's RaycastHit (UnityEngine): what a ray cast hit and where.

namespace UnityEngine {
	public struct RaycastHit {
		Collider m_collider;

		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }

		// Read-only for game code, as in Unity; the stand-in's Physics fills it in.
		public Collider collider {
			get { return m_collider; }
			internal set { m_collider = value; }
		}
	}
}
