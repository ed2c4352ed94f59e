/*
 * Drives a simple dig through a GameObjectDragSequence found by name. A touch starts checking and
 * hides this sprite; a release stops checking and shows the sprite again unless the sequence has
 * finished. Once the sequence completes, the guide line is hidden and "hole0" to "hole3" are
 * shown. After more than half a second of completed frames, the step manager is told the step is
 * complete.
 */
using UnityEngine;

public class digging : MonoBehaviour {

	public GameObjectDragSequence sequence;

	bool end;
	bool stop;

	float timer;

	const int showholeIndex = 2;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (GameObject.Find("sequence").GetComponent<GameObjectDragSequence>().IsSequenceCompleted() && !stop){
			GameObject.Find ("line").renderer.enabled = false;

			// The timer advances only while the sequence is complete and stop is unset. When it
			// passes 0.5 s, stop latches and the timer resets, so StepComplete is called only
			// once.
			timer += Time.deltaTime;
			for(int i = 0; i < 4; i++) {
				GameObject.Find ("hole" + i).renderer.enabled = true;
			}
			
			end = true;
		}
		if (timer > 0.5f) {
			stop = true;
			GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
			manager.StepComplete ();
			timer = 0;
		}
	}

	void OnTouch(UnityInputDetectorTouch touch) {

		if (GameObject.Find("sequence").GetComponent<GameObjectDragSequence>().IsSequenceCompleted() == false) {
			
			GameObject.Find("sequence").GetComponent<GameObjectDragSequence>().StartChecking();
			renderer.enabled = false;
		}

	}

	void OnTouchReleaseAnywhere() {
		
		GameObject.Find("sequence").GetComponent<GameObjectDragSequence>().StopChecking();
		
		// end is set on completion, so this sprite stays hidden after the dig succeeds.
		if (end == false) {

			renderer.enabled = true;

		}
	}
}
