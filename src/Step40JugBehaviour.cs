/*
 * Controls the jug used for watering sprouts. A touch dismisses the hint hand and starts a drag
 * that follows the pointer in x and y, optionally keeping the grab offset.
 * Step40JugColliderBehaviour tilts the jug through TurnTheJug, and JugRotatedEnd starts the water
 * only if it is still tilted. A release plays the tilt backward, stops the water and pauses the
 * sprout set by Step40PlaneTrigerBehaviour. MoveOut ends the drag and slides the jug off.
 */
using UnityEngine;

public class Step40JugBehaviour : MonoBehaviour {
	
	public PandaHand hand;
	public bool useOffset;
	private ParticleEmitter waterEmitter;
	private AudioSource waterSound;
	private Step40SproutBehaviour wateringSprout;
	private bool isDragging;
	private bool isTurned;
	private Vector3 offset;
	
	void Start (){
		waterEmitter = transform.Find("Water").GetComponent<ParticleEmitter>();
		waterSound = transform.Find("WaterSound").GetComponent<AudioSource>();
		waterSound.loop = true;
	}

	void Update (){
		if(isDragging){
			Vector3 mousePos3D = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			// Only x and y are copied into the new position, so the jug keeps its own depth.
			mousePos3D.z = 0.0f;
			Vector3 newPosition = transform.position;
			newPosition.x = mousePos3D.x;
			newPosition.y = mousePos3D.y;
			// The offset is always taken at grab time but added only when useOffset is set;
			// otherwise the jug centres on the pointer.
			if(useOffset){
				newPosition += offset;
			}
			transform.position = newPosition;
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		if(hand){
			hand.Take();
			hand = null;
		}
		StartDragging();
	}

	private void StartDragging (){
		Vector3 mousePos3D = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		mousePos3D.z = transform.position.z;
		offset = transform.position - mousePos3D;
		isDragging = true;
	}
	
	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
		isDragging = false;
		TurnTheJug(false);
		PauseSproutAnimation();
	}
	
	public void TurnTheJug(bool startDropWater) {
		if(startDropWater && !isTurned && isDragging) {
			AnimationHelper.SetPlaySpeed(animation,1);
			animation.Play();
			isTurned = true;
			Debug.Log("TurnTheJug");
		}
		else if(isTurned && !startDropWater) {
			AnimationHelper.SetToPercentage(animation,1.0f);
			AnimationHelper.SetPlaySpeed(animation,-1.0f);
			animation.Play();
			StopWatering();
			isTurned = false;
		}
	}
	
	private void JugRotatedEnd() {
		if(!isTurned) {return;}
		waterSound.Play();
		waterEmitter.emit = true;		
	}
	
	private void StopWatering() {
		waterSound.Stop();
		waterEmitter.emit = false;
	}

	/// <summary>
	/// Also called with null by the plane trigger on exit, so a later release pauses nothing.
	/// </summary>
	public Step40SproutBehaviour SetWateringSprout (Step40SproutBehaviour sprout){
		return wateringSprout = sprout;
	}
	private void PauseSproutAnimation (){
		if(wateringSprout){
			wateringSprout.PauseAnimation();
		}
	}

	public void MoveOut (){
		isDragging = false;
		waterEmitter.emit = false;
		iTween.MoveTo(gameObject,iTween.Hash("x",3,"islocal",true,"easetype",iTween.EaseType.linear,"time",2.0f));
	}
}
