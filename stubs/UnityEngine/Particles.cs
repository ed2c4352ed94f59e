// Stand-in for Unity's legacy ParticleEmitter (UnityEngine). State only: nothing is drawn. The emitter counts
// the particles it emits: while `emit` is on it adds minEmission..maxEmission a second (their mean) each
// frame, and Emit() adds a burst.

namespace UnityEngine {

	public class ParticleEmitter : Component {

		private bool enabledFlag = true;
		private float owed;
		private int total;

		public ParticleEmitter() {
			emit = true;
			minEmission = 50f;
			maxEmission = 50f;
		}

		public bool emit { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }

		public bool enabled {
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		public Vector3 localVelocity { get; set; }

		/// Stand-in only: every particle emitted since the emitter was made, cleared ones included.
		public int emittedCount {
			get { return total; }
		}

		/// A burst of minEmission..maxEmission particles (their mean).
		public void Emit() {
			Emit(Mathf.RoundToInt((minEmission + maxEmission) * 0.5f));
		}

		public void Emit(int count) {
			if (count <= 0) {
				return;
			}
			total += count;
		}

		/// No particle is kept, so there is nothing to clear.
		public void ClearParticles() {
		}

		internal override void EngineUpdate() {
			if (!enabledFlag) {
				return;
			}
			if (!emit) {
				owed = 0f;
				return;
			}
			owed += (minEmission + maxEmission) * 0.5f * Time.deltaTime;
			int count = Mathf.FloorToInt(owed);
			owed -= count;
			Emit(count);
		}

		internal override void EngineCopied(Component original) {
			owed = 0f;
			total = 0;
		}
	}
}
