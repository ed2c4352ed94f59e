// Stand-in for Unity 4's Random (UnityEngine): seeded, so runs repeat. The seed is 0 until set.
using System;

namespace UnityEngine {
	public sealed class Random {
		static int currentSeed;
		static System.Random generator = new System.Random(0);

		// Setting the seed restarts the sequence.
		public static int seed {
			get { return currentSeed; }
			set {
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		// 0..1, both ends included.
		public static float value {
			get { return generator.Next(0x1000001) / (float)0x1000000; }
		}

		// min..max, both ends included.
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		// min included, max excluded; min when they are equal. With min above max it gives
		// max+1..min.
		public static int Range(int min, int max) {
			if (min == max) {
				return min;
			}
			if (min < max) {
				return generator.Next(min, max);
			}
			return generator.Next(max + 1, min + 1);
		}
	}
}
