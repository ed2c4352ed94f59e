using UnityEngine;

/// <summary>
/// The checking flag follows the touch but is never read.
/// </summary>
public class Row : MonoBehaviour {
	private bool checking = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTouch ( UnityInputDetectorTouch touch ) {
		checking = true;
	}
	
	void OnTouchReleaseAnywhere ( UnityInputDetectorTouch touch ) {
		checking = false;
	}
	
	void IsRowTouched() {
	}
}
