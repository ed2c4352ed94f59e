/*
 * Lets the player drag a sprout after a PandaHand has been taken, and snaps it home once it comes
 * within 0.05 units of where it started. OnTouch marks it taken and dragging, Update follows the
 * pointer, and release turns physics on so it can fall. A trigger hit tells the
 * PutInHoleStepRandom on Step2 to Reset. On arrival, End plays a sparkle and, one second later,
 * reports the step complete to GameStepManager.
 */
using UnityEngine;

public class DraggingSprout : MonoBehaviour
{
	Vector3 targetPosition;
	public PandaHand hand;
	
	bool active = false;
	
	Renderer renderer;
	bool dragging = false;
	bool taken = false;
	PutInHoleStepRandom step;
	
	void Awake () {

		rigidbody.isKinematic = true;
		// The spawn position is the drop target that Update measures against.
		targetPosition = transform.position;
	}
	
	void Start ()
	{
		step = (PutInHoleStepRandom)GameObject.Find("Step2").GetComponent(typeof(PutInHoleStepRandom));
		
		renderer = (Renderer)GetComponentInChildren(typeof(Renderer));
		
		
		renderer.enabled = true;
		
	}
	
	public void Show () {
		renderer.enabled = true;
	
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		rigidbody.isKinematic = true;
		
		// Touches are ignored while the sprite is hidden.
		if (!renderer.enabled) return;
			
		if (hand != null) {
			hand.Take();
			taken = true;
			hand = null;
		}
		
		Vector3 temp = transform.position;
		// Only z is reset, so dragging happens in the target's depth plane.
		temp.z = targetPosition.z;
		transform.position=temp;
		
		
		
		
		dragging = true;
		
	}
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
		if (taken) {
			rigidbody.isKinematic = false;
		}
		dragging = false;
	}
	
	void Update () {

		float distance = Vector3.Distance (targetPosition, transform.position);
		
		if (taken) 
		{
		if (dragging) {
			Debug.Log ("distance " + distance);
			
			Vector3 moveTo = Camera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
			moveTo.z = transform.position.z;
			transform.position = moveTo;
			
			
			
		}
		
		// Checked every frame while taken, whether the sprout is dragged or falling.
		if (distance <= 0.05f) {
			rigidbody.isKinematic = true;
			transform.position = targetPosition;
			collider.enabled = false;
			dragging=false;
			taken = false;
			
			End ();
		}
		}
	}
	
	void OnTriggerEnter (Collider col) {
		step.Reset();
		
		
		rigidbody.isKinematic = true;
		
	}
	
	void End() {
		ParticleEmitter emitter = GameObject.Find ("SmallSparkle").GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
		emitter.Emit();
		
		Invoke ("ToNextStep", 1f);
	}
	
	void ToNextStep() {
		
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete ();
	}
}
