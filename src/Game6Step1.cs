using UnityEngine;

/// <summary>
/// 
/// Controls the first step of the mini game.
/// 
/// 1) Give rake.
/// 
///</summary>


public class Game6Step1 : MonoBehaviour {
	/// <summary>
	/// The image whose uncovered share ends the step; destroyed when done.
	/// </summary>
	CutOutImage field = null;
	PandaHand hand = null;
	bool active = false;
	Rake rake;

	void Start () {
		rake=transform.Find("Rake").GetComponent<Rake>();
		field = GetComponentInChildren<CutOutImage>();
		hand = GetComponentInChildren<PandaHand>();
		
	}

	void PrepareStep() {
	}
	
	/// <summary>
	/// Start of step.
	/// </summary>
	
	void StartStep () {
		active = true;
		GiveRake();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!active) return;
		// Finish once 5% or less of the field remains, so the player need not rake every last
		// pixel.
		if(field.GetRemainingPercentage() <= 0.05f) {
			Destroy(field.gameObject);
			// Cleared before the exit work so the sparkle, rake exit and delayed step change run
			// only once.
			active = false;
			GetComponentInChildren<AreaSparkle> ().Sparkle ();
			rake.MoveTo(transform.Find("rakeoutpoint").position);
			// The 2 second delay lets the sparkle and rake exit play before the next step starts.
			Invoke("ToNextStep",2f);
		}
	}

	void GiveRake () {
		hand.Show(rake.gameObject);
	}


	void ToNextStep () {
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
	}
}
