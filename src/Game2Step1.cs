/*
 * Shovel step. StartStep shows the panda hand holding the shovel. Take passes the grab to the
 * hand. ShovelDone hides the hand and tells GameStepManager the step is complete.
 */
using UnityEngine;

public class Game2Step1 : MonoBehaviour {
	PandaHand hand;

	// Use this for initialization
	void Start () {
		hand = transform.Find("pandahand").GetComponent<PandaHand>();				
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		GameObject shovelObject = transform.Find("shovel").gameObject;
		hand.Show(shovelObject);
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
	}
	
	public PandaHand GetPandaHand() {
		// Looks up the hand again each time instead of using the field cached in Start.
		return transform.Find("pandahand").GetComponent<PandaHand>();				
	}
	
	public void Take() {
		Debug.Log("Shovel Step Take function");
		hand.Take();
	}
	
	public void ShovelDone() {
		GetPandaHand().SetVisible(false);
		var stepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;		
		stepManager.StepComplete();
	}
}
