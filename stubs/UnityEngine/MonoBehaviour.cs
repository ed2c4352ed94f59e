// Stand-in for Unity's MonoBehaviour (UnityEngine): Invoke, InvokeRepeating, CancelInvoke and coroutines on
// simulated time. The frame loop (Engine) calls the script's own Awake, Start, Update and the rest.
using System.Collections;

namespace UnityEngine {

	public class MonoBehaviour : Behaviour {

		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName) {
			Engine.CancelInvokes(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}
	}

	/// A running coroutine; yielding it waits until it has finished.
	public sealed class Coroutine : YieldInstruction {

		internal MonoBehaviour owner;

		internal IEnumerator routine;

		internal object waitingFor;

		internal int resumeFrame;

		internal bool finished;
	}

	public class YieldInstruction {
	}
}
