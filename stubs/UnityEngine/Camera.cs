// Stand-in for Unity's Camera (UnityEngine): an orthographic view from the camera
// transform's position and rotation (scale ignored) over the whole screen (Screen.width x Screen.height).
// Every camera projects orthographically, even one not marked orthographic. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {

		// Every camera made since the last Physics.Reset (which the Engine's Reset calls), in creation order.
		private static readonly List<Camera> cameras = new List<Camera>();

		private bool ortho;
		private float size = 5f;
		private float viewDepth;
		private float near = 0.3f;

		internal Camera() {
			cameras.Add(this);
		}

		internal static void Forget() {
			cameras.Clear();
		}

		public bool orthographic {
			get { return ortho; }
			set { ortho = value; }
		}

		/// Unity 4's old name for orthographic.
		public bool isOrthoGraphic {
			get { return ortho; }
			set { ortho = value; }
		}

		/// Half the view's height in world units.
		public float orthographicSize {
			get { return size; }
			set { size = value; }
		}

		/// Width over height of the screen.
		public float aspect {
			get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
		}

		/// Cameras with a higher depth draw on top.
		public float depth {
			get { return viewDepth; }
			set { viewDepth = value; }
		}

		/// Distance from the camera to where rays from ScreenPointToRay start.
		public float nearClipPlane {
			get { return near; }
			set { near = value; }
		}

		/// The first enabled camera on an active object tagged "MainCamera", or null.
		public static Camera main {
			get {
				cameras.RemoveAll(c => c.destroyed);
				foreach (Camera c in cameras) {
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera")) {
						return c;
					}
				}
				return null;
			}
		}

		/// Unity 4's old name for main.
		public static Camera mainCamera {
			get { return main; }
		}

		/// The enabled cameras on active objects, in creation order.
		public static Camera[] allCameras {
			get {
				cameras.RemoveAll(c => c.destroyed);
				return cameras.FindAll(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
			}
		}

		// ---- projections: viewport (0..1 across the view), screen pixels, world; z is the distance in front
		// of the camera along its forward ----

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float height = 2f * size;
			float width = height * aspect;
			return new Vector3(local.x / width + 0.5f, local.y / height + 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float height = 2f * size;
			float width = height * aspect;
			Vector3 local = new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) {
			float w = Screen.width == 0 ? 1f : Screen.width;
			float h = Screen.height == 0 ? 1f : Screen.height;
			return new Vector3(position.x / w, position.y / h, position.z);
		}

		/// From the near plane under the pixel, straight along the camera's forward.
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, near));
			return new Ray(start, transform.forward);
		}
	}
}
