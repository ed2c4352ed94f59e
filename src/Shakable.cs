using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Shakable : MonoBehaviour {
	public SiftBox box;
	Vector3 force;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The force is read in Update but applied in FixedUpdate, so each physics step uses the
		// sift box's latest force.
		force = box.GetForce();
	}
	
	void FixedUpdate() {
		rigidbody.AddForce(force);
	}
}
