using UnityEngine;

/// <summary>
/// Hidden at start until Show is called.
/// </summary>
public class FinishedPile : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Show() {
		renderer.enabled = true;
	}
}
