/*
 * A soil row dug by dragging across it. A touch starts the child GameObjectDragSequence and shows
 * the ditch head. While checking, each frame the head and particles follow the pointer, and each
 * time the sequence advances to a new object the matching ditch sprite appears. Reaching the last
 * ditch finishes the row and notifies Game4Step1. A failed sequence, or a release before
 * completion, resets the row: the head is hidden, particles stop and the guide line shows again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoilRow : MonoBehaviour {
	
	public GameObject ditchhead;

	GameObject line;

	List<GameObject> ditchSprites;

	bool checking;
	
	GameObjectDragSequence dragSequence;
	
	GameObject currentSequenceObject;
	int objectsTouched;

	bool isSequenceComplited;

	Game4Step1 step;

	// Use this for initialization
	void Start () {
		step = FindObjectOfType(typeof(Game4Step1)) as Game4Step1;

		dragSequence = GetComponentInChildren<GameObjectDragSequence> ();
		line = transform.Find ("line").gameObject;

		// Each child of "holes" contributes its "ditch" child, in hierarchy order. That order
		// decides which sprite each sequence index reveals.
		ditchSprites = GetDitchSpritesFromGameObject (transform.Find ("holes").gameObject);

		// Passing true hides every ditch, because ShowHole receives the negated flag.
		HideAllHoles (true);
		ShowDitchHead (false);
		
		Debug.Log ("ditches " + ditchSprites.Count);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(checking){

			Vector3 mousePosition  = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			SetDitchHeadPosition(mousePosition);

			step.EmitParticles(true, mousePosition);

			if (dragSequence.IsSequenceFailed ()) {
				Reset ();
			}
			else if (currentSequenceObject != dragSequence.GetCurrentGameObject ()) {
				currentSequenceObject = dragSequence.GetCurrentGameObject ();
				objectsTouched++;
				
				// Sequence index i reveals ditch i-1, so the first sequence object reveals
				// nothing. With 4 ditches, index 4 shows the last ditch and completes the row;
				// indices outside 1..Count are ignored.
				int index = dragSequence.sequence.IndexOf(dragSequence.GetCurrentGameObject());
			
				Debug.Log("index " + index);
					
				if (index >= 1 && index <= ditchSprites.Count) {
					ShowHole(ditchSprites[index - 1], true);
					if(index >= ditchSprites.Count)
						DragSequenceComplited();
				}
			}
		}
	}

	void OnTouch (UnityInputDetectorTouch touch) {
		checking = true;
		line.renderer.enabled = false;
		if (checking) {
			ShowDitchHead (true);
		}
		dragSequence.StartChecking ();
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch) {

		StopParticles ();
		
		ShowDitchHead (false);
		
		// A release after completion leaves the row finished; otherwise the drag is abandoned.
		if (!isSequenceComplited) {
			Reset ();
		}
	}
	
	void HideAllHoles(bool isHidden){
		foreach (GameObject ditch in ditchSprites) {
			ShowHole(ditch, !isHidden);
		}
	}

	void ShowHole(GameObject hole, bool show){

		hole.renderer.enabled = show;
	}

	List<GameObject> GetDitchSpritesFromGameObject (GameObject parentObject) {
		List<GameObject> ditchList = new List<GameObject>();
		
		Transform children = parentObject.transform;
		
		foreach (Transform child in children) {
			Debug.Log(child.ToString());
			
			GameObject go = child.Find ("ditch").gameObject;
			ditchList.Add(go);
		}
		
		return ditchList;
	}
	
	void Reset()
	{
		checking = false;
		line.renderer.enabled = true;
		
		ShowDitchHead (false);
		objectsTouched = 0;
		currentSequenceObject = null;
		dragSequence.StopChecking ();
		StopParticles();
	}
	
	void DragSequenceComplited () {
		// Turning off the row's collider stops a later touch from restarting the drag.
		gameObject.collider.enabled = false;
		ShowDitchHead (false);
		
		Debug.Log ("Sequence complited");
		
		isSequenceComplited = true;
		
		checking = false;
		dragSequence.StopChecking ();
		StopParticles ();

		step.SoilRowComplited();
	}
	
	void StopParticles(){
		Vector3 mousePosition  = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		step.EmitParticles (false, mousePosition);
	}
	
	void ShowDitchHead(bool show) {
		Vector3 normalScale = new Vector3 (1.0f, 1.0f, 1.0f);
		// Scaling x and y to zero hides the head while keeping its object active; z stays 1.
		Vector3 zeroScale = new Vector3 (0.0f, 0.0f, 1.0f);
		
		if (show) {
			ditchhead.transform.localScale = normalScale;
		} else {
			ditchhead.transform.localScale = zeroScale;
		}
	}
	
	void SetDitchHeadPosition (Vector3 mousePosition) {
		// The head keeps its own height and depth and sits 0.05 units right of the pointer, so it
		// only slides horizontally.
		mousePosition.y = ditchhead.transform.position.y;
		mousePosition.z = ditchhead.transform.position.z;
		
		mousePosition.x = mousePosition.x + 0.05f;
		
		ditchhead.transform.position = mousePosition;
	}
}
