/*
 * Makes a fruit that stays frozen, becomes touchable after 2 s, and falls under gravity when
 * released. boxOn enables the collider and registers the fruit with the dragCollider child;
 * OnTouch brings it forward; release unfreezes it and unregisters it.
 */
using UnityEngine;

public class collectfruit : MonoBehaviour {
	private Collider box;
	bool dragging;
	Rigidbody body;
    private AudioSource pickUpSound;
	// Use this for initialization
	void Start () {
        pickUpSound = transform.Find("PickUpSound").GetComponent<AudioSource>();

		body = gameObject.GetComponent<Rigidbody>();
		// FreezeAll holds the fruit fully still until release.
		body.constraints = RigidbodyConstraints.FreezeAll;
		box = GetComponent<Collider>();
		box.enabled = false;
		Invoke ("boxOn", 2f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void boxOn(){
		box.enabled = true;
		transform.Find ("dragCollider").GetComponent<fruitCollider>().AddListener(gameObject);
	}

	void OnTouch (UnityInputDetectorTouch touch) {
        pickUpSound.Play();

		Vector3 pos = transform.position;
		// Moving the fruit to z -0.8 brings it in front of the scene while it is held.
		pos.z = -0.8f;
		gameObject.transform.position = pos;
		dragging = true;
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch) {
		if (dragging) {
			// Only z position and x/y rotation stay frozen, so the fruit falls and spins within
			// its own plane.
			body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
			body.useGravity = true;
			dragging = false;
			transform.Find ("dragCollider").GetComponent<fruitCollider>().RemoveListener(gameObject);
			collider.enabled = true;
            
		}
	}
}
