// Stand-in for Unity's Input (UnityEngine): one pointer, mouse button 0, set by the host or a test through
// Engine-side SetPointer; the "Mouse X"/"Mouse Y" axes are the pointer's movement this frame.
namespace UnityEngine {

	public sealed class Input {

		private static Vector3 pointer;
		private static Vector3 lastPointer;
		private static bool pressed;
		private static bool wasPressed;
		private static bool down;
		private static bool up;
		private static Vector3 delta;

		/// Stand-in only: where the pointer is, in screen pixels, and whether it is pressed.
		public static void SetPointer(Vector3 screenPosition, bool isPressed) {
			pointer = new Vector3(screenPosition.x, screenPosition.y, 0f);
			pressed = isPressed;
		}

		internal static void BeginFrame() {
			down = pressed && !wasPressed;
			up = !pressed && wasPressed;
			wasPressed = pressed;
			delta = pointer - lastPointer;
			lastPointer = pointer;
		}

		internal static void Reset() {
			pointer = lastPointer = delta = Vector3.zero;
			pressed = wasPressed = down = up = false;
		}

		public static Vector3 mousePosition {
			get { return pointer; }
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && pressed;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && up;
		}

		/// Unity's mouse axes: movement in pixels times the default sensitivity of 0.1.
		public static float GetAxis(string axisName) {
			if (axisName == "Mouse X") {
				return delta.x * 0.1f;
			}
			return axisName == "Mouse Y" ? delta.y * 0.1f : 0f;
		}
	}
}
