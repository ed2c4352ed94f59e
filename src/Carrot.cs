using UnityEngine;

/// <summary>
/// Adding a Carrot also adds the touch detector component.
/// </summary>
[RequireComponent (typeof(UnityInputDetectorBehaviour))]
public class Carrot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
