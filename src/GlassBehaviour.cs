/*
 * Tracks the snails that still have to reach the glass. Snails register themselves, and each one
 * removed, by falling or by being dropped into the trigger, calls CheckComplete, which lowers the
 * Game3Step5 snail count. When the list empties, it disables every AudioRandomPitch, plays the end
 * sparkle, slides the glass down and starts the tomato growth.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlassBehaviour : MonoBehaviour {

	private GameStepManager manager;
	private AreaSparkle sparkle;

	private List<SnailBehaviour> snails;

	private Game3Step5 step5;

	//add this bool to resolve the problem that OnTriggerStay being activated twice
	private bool complete;


	private void Awake (){
		snails = new List<SnailBehaviour>();
	}

	private void Start (){
		step5 = FindObjectOfType(typeof(Game3Step5)) as Game3Step5;
		sparkle = GetComponentInChildren<AreaSparkle>();
	}
	
	private void Update (){
	
	}
	
	public void RegisterSnailPiece(SnailBehaviour piece){
		snails.Add(piece);
	}
	
	public void FruitPieceFell(SnailBehaviour piece){
		snails.Remove(piece);
		CheckComplete();
	}
	
	private void OnTriggerStay(Collider c){
		SnailBehaviour snail = c.gameObject.GetComponent<SnailBehaviour>();
		// A snail still held by the player is ignored until it is released inside the trigger.
		if(snail.IsBeingDragged()){
			return;
		}
		// Remove returns false for a snail already taken, so a snail staying in the trigger over
		// many frames is handled only once.
		if(snails.Remove(snail)){
			CheckComplete();
			snail.transform.parent = transform;
			snail.SnailIntoGlass();
		}
	}

	private void CheckComplete() {
		if(complete){
			return;
		}
		step5.DecreaseSnailCount();
		Debug.Log("check complete " + snails.Count);
		if(snails.Count == 0) {
			DisappearSnailSound();
			step5.PlayEndSparkle();
			complete = true;
			iTween.MoveTo(gameObject,iTween.Hash("y",-1.6f,"time",1,"easetype",iTween.EaseType.linear,"islocal",true));
			NextStep();
		}
	}
	private void DisappearSnailSound (){
		AudioRandomPitch[] snailSound = FindObjectsOfType(typeof(AudioRandomPitch)) as AudioRandomPitch[];
		foreach(AudioRandomPitch item in snailSound){
			item.enabled = false;
		}
	}
	private void NextStep (){
		step5.RedTomatoGrowUp();
	}

}
