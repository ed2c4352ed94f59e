using UnityEngine;

/// <summary>
/// Passes this object's trigger entries on to the listeners, e.g. a sack that wants to know what
/// its seed collider touched.
/// </summary>
public class ColliderEventListener : DispatchingMonoBehaviour {
	void OnTriggerEnter(Collider c) {
		DispatchMessage("OnTriggerEnter", c);
	}
}
