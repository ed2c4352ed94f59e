using UnityEngine;
/// <summary>
/// 
/// Sweep script for broom.
/// 
///</summary>

public class Sweep : MonoBehaviour {

	void Start () {
	}
	
	void FixedUpdate () {
	}
	
	void OnCollisionEnter (Collision col) {
		
		// Pushes whatever body the broom touches away from its center.
		if (col.rigidbody != null) col.rigidbody.AddExplosionForce(50f, transform.position, 0.5f);
	}
	void Push() {
	}
}
