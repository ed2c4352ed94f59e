/*
 * A draggable garden tool that uses physics. It waits in place as kinematic until Game10Step1
 * drops it. Touch starts a drag that steers the rigidbody's velocity toward the pointer each
 * frame. When its ToolTarget reports contact during a drag, the tool shows the target's tool part,
 * reports its position to the step, and destroys itself.
 */
using UnityEngine;

public class GardenTool : MonoBehaviour {
	/// <summary>
	/// Speed cap, in units per second, for the velocity set in Move.
	/// </summary>
	const float maxPower = 4.0f;
	bool placed = false;
	bool dragging = false;
	Vector3 offset;
	Vector3 boundsPosition;
		
	float torque = 20;
	Game10Step1 step;
	Camera stepCamera;
	public bool check;
	AudioSource soundclick;
	AudioSource soundplace;
	
	// Use this for initialization
	void Start () {
		step = FindObjectOfType(typeof(Game10Step1)) as Game10Step1;
		stepCamera = step.transform.Find("step1Camera").GetComponent<Camera>();
		// Movement stays in the z plane and only rotation around z is left free, so the tool can
		// spin flat.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		rigidbody.isKinematic = true;
		
		AddStartRotation();
	}
	
	// Update is called once per frame
	void Update () {
		if (dragging)
		{
			Move();
		}
		
	
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
    {
		// A placed tool is destroyed, but this also ignores any touch that arrives before that
		// happens.
		if (placed) {
			return;
		}
		
		rigidbody.AddForce(Vector3.up * 50);
		rigidbody.constraints = RigidbodyConstraints.None;
		// While held, all rotation is frozen so the tool does not spin in the hand. Release frees
		// the z rotation again.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		dragging = true;
		soundclick = GameObject.Find("soundclick").GetComponent<AudioSource>();
		soundclick.audio.Play();
    }
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
    {	
		dragging = false;
		rigidbody.constraints = RigidbodyConstraints.None;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }
	
	void Move() {	

		Vector3 target = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// Both points are flattened to z = 0, so only x and y affect the pull.
		target.z = 0;
		Vector3 currentPosition = transform.position;
		currentPosition.z = 0;
		Vector3 distance = (target - currentPosition);
		// Dividing by the frame time turns the gap into the speed needed to close it in one frame.
		// For example, a 0.5-unit gap at 0.02 seconds gives 25, which is then capped to 4 along
		// the same direction.
		distance *= 1.0f/Time.deltaTime;
		float mag = distance.magnitude;
		distance.Normalize();
		distance *= Mathf.Min(mag, maxPower);
		
		rigidbody.velocity = distance;
	}
	
	public void StopDragging() {
		dragging = false;
	}
	
	public void ToolPlaced(GameObject toolTarget) {
		// Contact counts only while being dragged, so a tool that falls or slides onto its target
		// is not placed.
		if (!dragging) {
			return;
		}
	
		GameObject toolPart = toolTarget.transform.Find("tool").gameObject;
		// The matching tool part on the target is set to full size as the visual sign of
		// placement.
		toolPart.transform.localScale = Vector3.one;
		placed = true;
		step.ToolPlacedTo(toolPart.transform.position);
		soundplace = GameObject.Find("soundplace").GetComponent<AudioSource>();
		soundplace.audio.Play();
		Destroy(gameObject);
		
	}
	
	void AddStartRotation() {
		rigidbody.AddTorque(0, 0 , torque);
	}
}
