/*
 * Flies one raven with iTween from its start position to a target and back again, tracked by a
 * Status value. RavensStep supplies both positions, and FlyToTarget takes 3.4 s to reach the
 * target. A touch while the raven is out drops feathers from the emitter under RavensStep and
 * sends it back in 1 s. On arrival it resets its rotation and reports its target index to
 * RavensStep.
 */
using UnityEngine;

public class Raven : MonoBehaviour {
	private enum Status { Halted, FlyingToTarget, Returning, Sitting, Away }
	
	
	private Status myStatus;
	private Vector3 targetPosition;
	private Vector3 startPosition;
	private RavensStep step;
	private int targetIndex;
	private ParticleEmitter emiter; 
	
	// Use this for initialization
	void Start () {
		step = FindObjectOfType(typeof(RavensStep)) as RavensStep;
		emiter = step.transform.Find("feathers").GetComponent <ParticleEmitter>();
	}
	
	public void GiveStartPosition(Vector3 pos){
		startPosition = pos;
		gameObject.transform.position = startPosition;
	}
	
	public void GiveTargetPosition(Vector3 target, int _targetIndex){
		targetPosition = target;
		targetIndex = _targetIndex;
	}
	
	public void FlyToTarget(){
		Debug.Log("start " + startPosition.x + ", target "+targetPosition.x);
		// Facing is flipped 180° about y for leftward flights; ReturnToStart flips it again, and
		// ReturnedToStart restores the identity rotation.
		if(startPosition.x > targetPosition.x){
			Debug.Log("Rotate 180");
			Vector3 rotateVect = new Vector3(0, 180, 0);
			gameObject.transform.Rotate(rotateVect);
		}
		
		myStatus = Status.FlyingToTarget;
		// iTween calls the oncomplete methods by name, so renaming FliedToTarget or
		// ReturnedToStart stops these callbacks.
		iTween.MoveTo(gameObject, iTween.Hash("position", targetPosition, "time", 3.4f, "easetype", "easeInOutQuad", "oncomplete", "FliedToTarget", "oncompletetarget", gameObject));
	}
	
	public void ReturnToStart(){
		Vector3 rotateVect = new Vector3(0, 180, 0);
		gameObject.transform.Rotate(rotateVect);
		myStatus = Status.Returning;
		iTween.MoveTo(gameObject, iTween.Hash("position", startPosition, "time", 1f, "easetype", "easeOutQuad", "oncomplete", "ReturnedToStart", "oncompletetarget", gameObject));
	}
	
	// Update is called once per frame
	void Update () {
		switch(myStatus){
		case Status.Halted: 
			return;
		}
	}
	
	void FliedToTarget(){
		myStatus = Status.Sitting;
	}
	
	void ReturnedToStart(){
		transform.localRotation = Quaternion.identity;
		step.BirdReturnedToStart(this, targetIndex);
	}
	
	/// <summary>
	/// A touch during the outward flight also sends the bird back, starting a new MoveTo; a bird
	/// not yet sent out, or already returning, ignores touches.
	/// </summary>
	void OnTouch(UnityInputDetectorTouch touch){
		if(myStatus == Status.Halted || myStatus == Status.Returning) return;
		DropFeathers();
		ReturnToStart();
	}
	
	void DropFeathers(){
		emiter.transform.position = transform.position;
		emiter.Emit();
		// Emit() sends a burst now; 0.2 s later StopDropFeathers clears the emitter's emit flag.
		Invoke("StopDropFeathers", .2f);
	}
	
	void StopDropFeathers(){
		emiter.emit = false;
	}
}
