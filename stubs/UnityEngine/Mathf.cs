// Stand-in for Unity's Mathf (UnityEngine): float maths helpers.
using System;

namespace UnityEngine {
	public struct Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float Abs(float f) { return Math.Abs(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		// 1 for zero and positive values, -1 for negative ones.
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Clamp(float value, float min, float max) {
			if (value < min) {
				return min;
			}
			return value > max ? max : value;
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0f, 1f);
		}

		public static float MoveTowards(float current, float target, float maxDelta) {
			if (Math.Abs(target - current) <= maxDelta) {
				return target;
			}
			return current + Sign(target - current) * maxDelta;
		}

		// Equal within a millionth of the larger magnitude (or a few float epsilons near zero).
		public static bool Approximately(float a, float b) {
			float tolerance = Max(1e-6f * Max(Abs(a), Abs(b)), float.Epsilon * 8f);
			return Abs(b - a) < tolerance;
		}
	}
}
