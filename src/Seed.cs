/*
 * Lets the player take the seed from the panda hand and drop it under gravity on release; a seed
 * below y = -6 is handed back through Game4Step2.
 */
using UnityEngine;

public class Seed : MonoBehaviour {
	public PandaHand pandaHand;
	
	private bool isOnPandaHand = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y < -6) {
			Game4Step2 _step = FindObjectOfType(typeof(Game4Step2)) as Game4Step2;	
			_step.GiveSeed();
		}
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
		if (isOnPandaHand) {
			pandaHand.Take();
			isOnPandaHand = false;
		}
	}
	
	public void SetSeedIsOnPandaHand() {
		isOnPandaHand = true;
		rigidbody.isKinematic = true;
	}
	
	void OnTouchReleaseAnywhere() {
		if (!isOnPandaHand) {
			// Turning kinematic off lets physics drop the seed.
			rigidbody.isKinematic = false;
		}
	}
}
