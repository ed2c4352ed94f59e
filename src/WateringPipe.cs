/*
 * A hose the player drags to water plants. A touch records the offset between pipe and pointer and
 * takes the pipe from the helping hand. While touched, each frame the pipe follows the pointer
 * plus that offset, clamped so it cannot rise above the "barrier" object. It sprays while its x
 * lies strictly inside the "waterarea" collider bounds. Spraying turns on particles, the
 * spray-area collider and the water sound; stopping or releasing turns them off and tells
 * Game4Step3 to stop growing plants. MoveOut tweens the pipe off the bottom of the screen, then
 * disables its input and sprite.
 */
using UnityEngine;

public class WateringPipe : MonoBehaviour {

	public PandaHand hand;
	float maxPower = 9f;

	private Vector3 offset;
	private Game4Step3 step;
	
	private ParticleEmitter emitter;
	private float origZ;
	
	GameObject sprayArea;
	GameObject waterArea;
	
	AudioSource SoundWater;
	
	bool isInWateringArea;
	
	bool isTouched;
	
	private void Awake() {
		origZ = transform.position.z;
	}

	// Use this for initialization
	void Start () {
		SoundWater = GetComponentInChildren<AudioSource>();
		step = FindObjectOfType(typeof(Game4Step3)) as Game4Step3;
		
		waterArea = GameObject.Find("waterarea");
		
		sprayArea = transform.Find ("sprayarea").gameObject;
		sprayArea.collider.enabled = false;
		
		emitter = transform.Find("particles").particleEmitter;
		
		emitter.emit = false;
	}
	
	// Update is called once per frame
	void Update () {		
		if (isTouched) {
			Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			pos.z = 0.0f;
			
			Vector3 barrierPosition = GameObject.Find("barrier").transform.position;
			Bounds areaBounds = waterArea.collider.bounds;
			
			Vector3 newPosition = transform.position;
			
			newPosition.x = pos.x;
			newPosition.y = pos.y;
			
			newPosition += offset;
			
			// A y at or above the barrier is pinned to the barrier's height.
			if (newPosition.y >= barrierPosition.y) {
				newPosition.y = barrierPosition.y;
			}
			
			if (newPosition.x > areaBounds.min.x &&
				newPosition.x < areaBounds.max.x) {
				StartWatering();
			}
			else {
				// Stopping only while emitting avoids calling StopGrowPlants on every frame spent
				// outside the area.
				if (emitter.emit) {
					StopWatering();
				}
			}
			
			transform.position = newPosition;
		}
	}
	
	
	void OnTouch (UnityInputDetectorTouch touch) {
		
		Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		pos.z = transform.position.z;
		
		// Because pos.z equals the pipe's z, the offset's z is zero, and adding it in Update
		// leaves depth unchanged.
		offset = transform.position - pos;
		
		// Take the pipe away from the helping hand
		if (hand != null) {
			// The hand reference is cleared after Take, so the hand is handed the pipe back at
			// most once per assignment.
			hand.Take();
			
			hand = null;
		}
		
		isTouched = true;
		// For this frame the pipe snaps to the pointer; from the next Update it sits at pointer
		// plus offset.
		transform.position = pos;		
	}
	
	void OnTouchReleaseAnywhere() {
		isTouched = false;
		StopWatering();
	}
	
	void StartWatering() {
		
		// StartWatering runs every frame inside the area, so the sound is restarted only when it
		// has stopped.
		if (SoundWater.isPlaying == false) {
			SoundWater.audio.Play();
		}
		
		emitter.emit = true;
		sprayArea.collider.enabled = true;
	}
	
	void StopWatering() {
		SoundWater.audio.Stop();
		
		emitter.emit = false;
		sprayArea.collider.enabled = false;
		
		step.StopGrowPlants();
	}
	
	public void MoveIn() {
		hand.Show(gameObject);
	}
	
	public void MoveOut() {
		SoundWater.audio.Stop();
		isTouched = false;
		emitter.emit = false;
		
		// Viewport (0,0) is the bottom-left of the screen. Subtracting twice the collider's
		// half-height puts the target one full pipe height below the bottom edge, at the current x
		// and z.
		Vector3 target = Camera.mainCamera.ViewportToWorldPoint(Vector3.zero);
		target.y = target.y - collider.bounds.extents.y*2.0f;
		target.x = transform.position.x;
		target.z = transform.position.z;
		
		iTween.MoveTo(gameObject, iTween.Hash("position", target, "time", 1.5f, "oncomplete", "OnTweenOut", "oncompletetarget", gameObject));
	}
	
	private void OnTweenOut() {
		// iTween calls this when the move-out ends, so the pipe stops reacting to touches only
		// once it is off screen.
		GetComponent<UnityInputDetectorBehaviour>().enabled = false;
		transform.Find("sprite").renderer.enabled = false;
	}
}
