using UnityEngine;

/// <summary>
/// Copies of a vector with one component replaced, since Vector3 is a value type.
/// </summary>
public static class Vector3Helper {
	public static Vector3 ModifyX(Vector3 v, float x) {
		v.x = x;
		return v;
	}

	public static Vector3 ModifyZ(Vector3 v, float z) {
		v.z = z;
		return v;
	}
}
