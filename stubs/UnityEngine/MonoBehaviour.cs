// Stand-in for Unity's MonoBehaviour (UnityEngine): Invoke, InvokeRepeating, CancelInvoke and coroutines on
// simulated time. The frame loop (Engine) calls the script's own Awake, Start, Update and the rest.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class MonoBehaviour : Behaviour {

		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() {
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName) {
			Engine.CancelInvokes(this, methodName);
		}

		public bool IsInvoking(string methodName) {
			return Engine.IsInvoking(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			IEnumerator routine = Engine.CallWithResult(this, methodName, value, value != null) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) {
			Engine.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this, null);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	/// A running coroutine; yielding it waits until it has finished.
	public sealed class Coroutine : YieldInstruction {

		internal MonoBehaviour owner;

		internal string methodName;

		internal IEnumerator routine;

		internal object waitingFor;

		internal int resumeFrame;

		internal double resumeTime;

		internal bool finished;
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {

		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
