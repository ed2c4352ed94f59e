/*
 * One hole in the digging step. Start shows either the dug hole or the undug ditch sprite
 * according to isDigged, and disables the collider when checking is off. A touch while checking
 * marks the hole dug: collider off, particles at the hole, sprites swapped, dig sound played, and
 * Game4Step1 told a row is complete.
 */
using UnityEngine;

public class SoilHole : MonoBehaviour {

	public bool isDigged;
	public bool checking = true;

	Game4Step1 step;

	GameObject ditch;
	GameObject hole;

	AudioSource digSound;

	// Use this for initialization
	void Start () {
		step = FindObjectOfType(typeof(Game4Step1)) as Game4Step1;
		
		ditch = transform.Find ("ditch").gameObject;
		hole = transform.Find ("hole").gameObject;

		digSound = transform.Find ("sound16").GetComponent<AudioSource>();

		if (isDigged) {
			hole.renderer.enabled = true;
			ditch.renderer.enabled = false;
		}
		else {
			hole.renderer.enabled = false;
			ditch.renderer.enabled = true;
		}

		if (checking == false) {
			collider.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTouch (UnityInputDetectorTouch touch) {
		if (checking == true) {
			DragSequenceComplited ();
		}
	}

	void DragSequenceComplited(){
		// Disabling the collider and clearing checking both stop a second touch from reporting
		// completion again.
		gameObject.collider.enabled = false;
		step.EmitParticles(true, hole.transform.position);
		checking = false;
		ditch.renderer.enabled = false;
		hole.renderer.enabled = true;
		isDigged = true;

		digSound.audio.Play ();
		step.SoilRowComplited ();
	}
}
