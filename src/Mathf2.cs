using UnityEngine;

/// <summary>
/// Maths helpers missing from Mathf.
/// </summary>
public static class Mathf2 {
	/// <summary>
	/// A random int with both ends included: (1, 2) gives 1 or 2, and (3, 3) gives 3. Uses Unity's
	/// Random, so seeded runs repeat.
	/// </summary>
	public static int BetterRandomInt(int min, int max) {
		// Random.Range with ints excludes its maximum, hence the + 1.
		return Random.Range(min, max + 1);
	}
}
