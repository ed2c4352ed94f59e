// Stand-in for Unity's legacy ParticleEmitter (UnityEngine). State only: nothing is drawn. The emitter counts
// its particles: while `emit` is on it adds minEmission..maxEmission a second (their mean) each frame, Emit()
// adds a burst, and each particle lives minEnergy..maxEnergy seconds (their mean) of simulated time.
using System.Collections.Generic;

namespace UnityEngine {

	public class ParticleEmitter : Component {

		private bool enabledFlag = true;
		// Live particles in batches: the time they die and how many.
		private List<KeyValuePair<double, int>> batches = new List<KeyValuePair<double, int>>();
		private int live;
		private float owed;
		private int total;

		public ParticleEmitter() {
			emit = true;
			minEmission = 50f;
			maxEmission = 50f;
			minEnergy = 3f;
			maxEnergy = 3f;
		}

		public bool emit { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public float minEnergy { get; set; }
		public float maxEnergy { get; set; }

		public bool enabled {
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		public Vector3 localVelocity { get; set; }

		/// The particles alive now.
		public int particleCount {
			get { return live; }
		}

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
			batches.Add(new KeyValuePair<double, int>(Engine.now + (minEnergy + maxEnergy) * 0.5f, count));
			live += count;
			total += count;
		}

		public void ClearParticles() {
			batches.Clear();
			live = 0;
		}

		internal override void EngineUpdate() {
			if (!enabledFlag) {
				return;
			}
			for (int i = batches.Count - 1; i >= 0; i--) {
				if (batches[i].Key <= Engine.now + 1e-6) {
					live -= batches[i].Value;
					batches.RemoveAt(i);
				}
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
			batches = new List<KeyValuePair<double, int>>();
			live = 0;
			owed = 0f;
			total = 0;
		}
	}
}
