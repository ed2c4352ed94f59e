/*
 * Wrapping step for the tree. Start keeps the apple tree for Apple and Orange, keeps the palm for
 * Banana and Coconut, and destroys the other. StartStep shows the hand carrying the tree, starts
 * the front wrap, and keeps the back wrap as pending. The first WrapDone starts that back wrap.
 * The second finds no pending wrap, so completion is reported two seconds later through ShowStars,
 * MoveOut and ToNextStep.
 */
using UnityEngine;

public class Game2Step2 : MonoBehaviour {
	PandaHand hand;
	Wrap wrap;
	FruitType fruitType;
	GameObject treeAndWraps;
	bool stepactive = false;
	bool taken = false;
	
	// Use this for initialization
	void Start () {
		treeAndWraps = transform.Find("treeandwraps").gameObject;
		hand = transform.Find("pandahand").GetComponent<PandaHand>();				
		var gameStepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		fruitType = gameStepManager.fruitType;
		
		GameObject treeAndWrapType = null;
		
		Debug.Log("fruit type: " + gameStepManager.fruitType);
		switch (gameStepManager.fruitType) {
		case FruitType.Apple:
		case FruitType.Orange:
			treeAndWrapType = transform.Find("treeandwraps/apple").gameObject;
			TryDestroyTree("treeandwraps/palm");
			break;
		case FruitType.Banana:
		case FruitType.Coconut:
			treeAndWrapType = transform.Find("treeandwraps/palm").gameObject;
			TryDestroyTree("treeandwraps/apple");
			break;
		}
	}
	
	void TryDestroyTree(string name) {
		Transform otherTree = transform.Find(name);
		if (otherTree != null) {
			Destroy(otherTree.gameObject);
		}
	}
	
	public void Take2() {
		// The grab is forwarded only once, and only between StartStep and ToNextStep.
		if (stepactive && !taken)
		{
		Debug.Log("Wrap Step Take function");
		hand.Take();
		taken = true;
		}
	}
	
	public void WrapDone() {
		if (wrap != null) {
			Debug.Log("next wrap");
			wrap.StartSequence();
			wrap = null;
		} else {
			ShowStars();
		}
	}
	
	void ShowStars() {	
		Invoke("MoveOut", 1);
	}
	
	void MoveOut() {
		Debug.Log("to step 2");
		Invoke("ToNextStep",1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		stepactive = true;
		Vector3 offset = new Vector3(0, 0.15f, 0);
		hand.Show(treeAndWraps,offset);
		// These paths lie under the hand's anchor, so the lookups must come after hand.Show places
		// treeAndWraps there.
		wrap = transform.Find("pandahand/Sprite/anchor/treeandwraps/frontwrap").GetComponent<Wrap>();
		wrap.StartSequence();
		// Stored, not started. WrapDone starts it after the front wrap finishes, then sets the
		// field to null so the next WrapDone ends the step.
		wrap=transform.Find("pandahand/Sprite/anchor/treeandwraps/backwrap").GetComponent<Wrap>();
		
	}
	
	public void MoveToStart() {
		if (taken == false)
		{
		Vector3 target = treeAndWraps.transform.position;
		target.x = 0;
			// Tweens the tree to x = 0 over one second, then sends "Begin" to this object. It does
			// nothing once the tree has been taken.
			iTween.MoveTo(treeAndWraps, iTween.Hash("position", target, "time", 1.0f, "oncomplete", "Begin", "oncompletetarget", this.gameObject));
		
		}
	}
	
	void ToNextStep() {
		stepactive = false;
		var stepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;		
		stepManager.StepComplete();
	}
}
