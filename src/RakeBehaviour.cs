/*
 * Empty touch and release handlers; touching the rake runs nothing here.
 */
using UnityEngine;

public class RakeBehaviour : MonoBehaviour {
	public RakeBehaviour () {
		
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
	}
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch) {
	}
}
