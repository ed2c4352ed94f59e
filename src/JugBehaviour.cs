/*
 * Controls the watering jug for the tree stage. Touching it dismisses the hint hand and marks a
 * drag, and JugColliderBehaviour tilts it through TurnTheJug while it is over the jug area.
 * JugRotatedEnd starts the water sound and emitter only if the jug is still tilted. Releasing it,
 * or leaving the area, plays the tilt backward and stops the water. PlantTreeTriger supplies the
 * target tree and the canWatering flag, and Update starts that tree's animation once per pour
 * while all conditions hold.
 */
using UnityEngine;

public class JugBehaviour : MonoBehaviour {
	
	
	private GameObject water;

	private Transform waterPosition;

	private Transform jug;

	private ParticleEmitter emiter;
	private AudioSource waterSound;
	private int waterCount;
	public PandaHand hand;
	private bool dragging;
	private bool isTurned;
	private Drag drag;
	private GameObject wateringTarget;
	private bool canWatering;
	
	void Start (){
		AnimationHelper.SetToPercentage(animation,0.0f);
		drag = GetComponent<Drag>();
		water = GameObject.Find("Water");
		waterSound = transform.Find("WaterSound").GetComponent<AudioSource>();
		waterSound.loop = true;
		jug = transform;
		waterPosition = gameObject.transform.Find("waterposition");
		emiter = water.GetComponent<ParticleEmitter>();
	}

	void Update (){
		if(dragging && canWatering && emiter.emit &&wateringTarget){
			AnimationHelper.SetPlaySpeed(wateringTarget.animation,1.0f);
			wateringTarget.animation.Play();
			// Cleared so the tree animation and PlayWaterToBigAnimation start once per pour; a
			// release or the tree trigger sets it again.
			canWatering = false;
			Debug.Log(canWatering);
			wateringTarget.GetComponent<TomatoTreeAnimBehaviour>().PlayWaterToBigAnimation();
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		if(hand != null){
			hand.Take();
			hand = null;
		}
		dragging = true;
	}

	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
		// Re-arms watering for the next pour; the tree animation is set to speed zero rather than
		// stopped, so it resumes from the same point.
		canWatering = true;
		TurnTheJug(false);
		dragging = false;
		PauseTreeAnimation();
	}

	public void PauseTreeAnimation (){
		if(wateringTarget){
			AnimationHelper.SetPlaySpeed(wateringTarget.animation,0);
		}
	}

	public void SetCanWatering (bool isCan){
		canWatering = isCan;
	}

	private void StopDragging (){
		dragging = false;
		drag.StopDragging();
	}
	
	public void TurnTheJug(bool startDropWater) {
		if(startDropWater && !isTurned && dragging) {
			AnimationHelper.SetPlaySpeed(animation,1);
			animation.Play();
			isTurned = true;
			Debug.Log("TurnTheJug");
		}
		else if(isTurned && !startDropWater) {
			// Jumps to the end and plays at speed -1 so the tilt runs backward to upright.
			AnimationHelper.SetToPercentage(animation,1.0f);
			AnimationHelper.SetPlaySpeed(animation,-1.0f);
			animation.Play();
			StopWatering();
			isTurned = false;
		}
	}
	
	private void StopWatering() {
		waterSound.Stop();
		emiter.emit = false;
	}
	
	private void JugRotatedEnd() {
		if(!isTurned) {return;}
		waterSound.Play();
		emiter.emit = true;		
	}

	public void MoveOut (){
		StopDragging();
		emiter.emit = false;
		iTween.MoveTo(gameObject,iTween.Hash("x",3,"islocal",true,"easetype",iTween.EaseType.linear,"time",2.0f));
	}

	public void SetWateringTarget (GameObject go){
		wateringTarget = go;
	}
}
