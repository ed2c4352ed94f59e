// Stand-in for Unity's Time (UnityEngine): simulated time, a fixed frame time and never the wall clock, so
// runs repeat. A class, not static, as in Unity (Timer.cs declares a field of it).
namespace UnityEngine {

	public class Time {

		public static float time {
			get { return (float)Engine.now; }
		}

		public static float deltaTime {
			get { return Engine.FrameTime; }
		}

		public static float smoothDeltaTime {
			get { return deltaTime; }
		}

		public static float fixedDeltaTime {
			get { return Engine.FrameTime; }
		}

		public static float realtimeSinceStartup {
			get { return (float)Engine.now; }
		}

		public static int frameCount {
			get { return Engine.frameCount; }
		}
	}
}
