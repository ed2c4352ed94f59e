using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 
/// Controls the fourth step of the mini game.
/// 
/// 1) Resets the wheat animations to the start and adds the harvest clips ("harvestwheatanimation", "harvestwheatanimationright2").
/// 
/// 2) Starts the harvester. It only moves while the mouse is pressed, following the input along the current row.
///    Input that hasn't moved, or barely moved after a change of direction, is ignored.
/// 
/// 3) The harvester harvests each wheat it touches. When a row is complete, the harvester drives off screen and
///    comes back in on the next row from the other side.
/// 
/// 4) After the last row the area sparkles and the step completes.
/// 
///</summary>

public class Game6Step4 : MonoBehaviour {
	float lastMoveDirection;
	Vector3 lastInputPosition;
	
	
	/// <summary>
	/// Each row must lose 7 wheats before the harvester turns to the next row.
	/// </summary>
	const int WheatPerRow = 7;
	/// <summary>
	/// Rows count from 1, matching the "Row1", "Row2" names in the scene.
	/// </summary>
	int currentRow = 1, remainingOnRow = WheatPerRow;
	bool allowClick;
	bool movingLeft = true;
	List<AnimationStepPlayer> players;
	
	public AnimationClip animationClip, animationClipRight;
	Harvester harvester;
	
	Transform leftPoint,rightPoint, leftInPoint, rightInPoint;
	
	Vector3 rowPosition;

	void PrepareStep () {
		AnimationStepPlayer[] pArray = transform.Find("Wheats").GetComponentsInChildren<AnimationStepPlayer>();
		
		leftInPoint = transform.Find("harvesterleftinpoint");
		rightInPoint = transform.Find("harvesterrightinpoint");
		
		
		leftPoint = transform.Find("harvesterleftpoint");
		rightPoint = transform.Find("harvesterrightpoint");
	
		harvester = transform.Find("Harvester").GetComponent<Harvester>();


		players = new List<AnimationStepPlayer>(pArray);
		foreach(AnimationStepPlayer asp in players) {
			// Clips from earlier steps are removed and stopped so nothing plays on its own.
			asp.animation.playAutomatically = false;
			asp.animation.Stop();
			asp.animation.RemoveClip("growwheat"); // old useless animation
			asp.animation.RemoveClip("shakeplant");

			asp.animation.AddClip(animationClip,"harvestwheatanimation");
			asp.animation.AddClip(animationClipRight,"harvestwheatanimationright2");
			
			asp.animation.clip = animationClip;
			asp.animation.Play("harvestwheatanimation");
			
			// Play then set time to 0 so each wheat shows the first harvest frame until cut.
			AnimationHelper.SetToTime(asp.animation, 0f);
			
		}
	}
	
	void StartStep () {
		
		
		
		// Keeps the y of the current row; only x follows the input.
		rowPosition = transform.Find("Wheats/Row"+currentRow+"/Wheat1").position;
		allowClick = true;
		
		harvester.StartStep();
	}
	
	void Update () {
		if(allowClick) {
			if(Input.GetMouseButton(0)) {
				
				Vector3 position = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
				
				int moveDirection = 0;
				
				// Direction from horizontal motion alone: 1 right, -1 left, 0 when x did not
				// change.
				float posDiff = position.x - lastInputPosition.x;
				if (posDiff > 0) {
				    moveDirection = 1;
				} else if (posDiff < 0) {
				    moveDirection = -1;
				}
				
				float dist = Vector3.Distance(position, lastInputPosition);

				// stop outputting after a min distance between last 2 outputs
				bool stopExecution = false;
				// After a turn, moves of 1 unit or less are ignored, which filters jitter around a
				// reversal.
				if (moveDirection != lastMoveDirection) {
				    if(Vector3.Distance(position, lastInputPosition) <= 1f) {
				    	stopExecution = true;
				    }
				} else { // moving the same way and didnt go out again, still blocked
						// Same direction: only an input that did not move at all is ignored.
						if(dist == 0) {
				    	stopExecution = true;
				    	}
				}
				
				lastMoveDirection = moveDirection;
				lastInputPosition = position;
				
				
				
				if(!stopExecution) {
					
					// The harvester stays on the row line; only x is taken from the pointer.
					rowPosition.x = position.x;
					
					harvester.MoveTo(rowPosition, new HarvesterReachedDestinationCallback(OnHarvester),false);
				
					
				}
				
				
			} else {
				
				// An out-of-range last position makes the next press count as a large move, so it
				// is never filtered out.
				lastMoveDirection = 0;
				lastInputPosition = new Vector3(2500, 2500, 2500);
			    harvester.Stop();
			}
		}
	}
	
	public Wheat GetWheat(string path) {
		Transform thisWheat = transform.Find("Wheats/"+path);
		if(thisWheat == null) Debug.Log("couldnt find "+path);
		Wheat wheat = thisWheat.GetComponent<Wheat>();
		return wheat;
	}
	
	void OnHarvester() {
		allowClick = true;
	}
	
	/// <summary>
	/// currentRow is already advanced here, so greater than 2 means the two rows are done.
	/// </summary>
	void OnHarvesterOutScreen() {
		
        if(currentRow > 2) {
			GetComponentInChildren<AreaSparkle>().Sparkle();
        	harvester.HarvestComplete();
			Invoke("NextToStep",2f);
			return;
		}
		
		rowPosition = transform.Find("Wheats/Row"+currentRow+"/Wheat1").position;
		
		// The harvester jumps to the new row's height at its own off-screen x and z, then drives
		// back in.
		rowPosition.x = harvester.transform.position.x;
		rowPosition.z = harvester.transform.position.z;
		
		harvester.transform.position = rowPosition;
		// movingLeft was flipped on row completion, so true here means entering from the right.
		if(movingLeft) {
			rowPosition.x = rightInPoint.position.x;
		} else {
			rowPosition.x = leftInPoint.position.x;
		}
		
		
		harvester.MoveTo(rowPosition, new HarvesterReachedDestinationCallback(OnHarvester), true);
	}
	
	void NextToStep () {
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
	}

	/// <summary>
	/// Called once per wheat leaving the harvester; it drives the row count, not the Wheat passed
	/// in.
	/// </summary>
	public void CompletedWheat (Wheat wheat) {
		remainingOnRow--;
		if(remainingOnRow <= 0) {
			remainingOnRow = WheatPerRow;
			// Input is blocked while the harvester drives off screen and back in.
			allowClick = false;
			Vector3 pos = rowPosition;
			if(movingLeft) {
				pos.x = leftPoint.position.x;
			} else {
				pos.x = rightPoint.position.x;
			}
			
			// Rows alternate direction: a row driven left exits left, the next comes in from the
			// right.
			movingLeft = !movingLeft;
			
			currentRow++;
			
			harvester.MoveTo(pos, new HarvesterReachedDestinationCallback(OnHarvesterOutScreen), true);
		}
	}
}
