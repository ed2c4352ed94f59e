using UnityEngine;

/// <summary>
/// Typed forms of Object.FindObjectOfType and FindObjectsOfType.
/// </summary>
public static class UnityObjectHelper {
	/// <summary>
	/// The first active object of type T, or null when there is none.
	/// </summary>
	public static T FindObjectByType<T>() where T : Object {
		return Object.FindObjectOfType(typeof(T)) as T;
	}

	/// <summary>
	/// All active objects of type T; an empty array when there are none.
	/// </summary>
	public static T[] FindObjectsByType<T>() where T : Object {
		return Object.FindObjectsOfType(typeof(T)) as T[];
	}
}
