using UnityEngine;
using System.Collections.Generic;
using P31RestKit;

/// <summary>
/// Turns every child renderer on or off together.
/// </summary>
public class Game2Arrow : MonoBehaviour {
	List<Renderer> renderers;
	bool on = true;

	// Use this for initialization
	void Start () {
		renderers = new List<Renderer>(GetComponentsInChildren<Renderer>());
		Toggle(on);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Toggle(bool _on) {
		on = _on;
		// Toggle may be called before Start; the state is kept and applied when Start runs.
		if (renderers != null) {
			
			renderers.ForEach (r => r.enabled = on);
		}
	}
}
