/*
 * Watering step. Start hides the rainbow and sets the finished pile to frame 7 with both
 * animations at their start. StartStep shows the hand holding the hose, placed 0.3 units up.
 * TreeGrown moves the hose away, plays the rainbow and pile animations, sparkles, and reports
 * completion after three seconds.
 */
using UnityEngine;
using P31RestKit;

public class Game2Step5 : MonoBehaviour {
	WaterHose hose;
	GameObject rainBow;
	GameObject pile;
	AreaSparkle sparkle;
	bool stepactive = false;
	Vector3 offset = new Vector3(0, 0.3f, 0);
	bool sparkled = false;

	// Use this for initialization
	void Start () {
		rainBow = transform.Find("rainbow").gameObject;
		rainBow.renderer.enabled = false;
		pile = transform.Find("finishedpile").gameObject;
		tk2dAnimatedSprite pileAnim = pile.GetComponent<tk2dAnimatedSprite>();
		pileAnim.Play();
		pileAnim.Pause();
		pileAnim.SetFrame(7);
		
		AnimationHelper.SetToPercentage(pile.animation,0);
		AnimationHelper.SetToPercentage(rainBow.animation, 0);
		sparkle = transform.Find("AreaSparkle").GetComponent<AreaSparkle>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		hose = transform.Find("hose").GetComponent<WaterHose>();
		transform.Find("pandahand").GetComponent<PandaHand>().Show(hose.gameObject, offset);
		stepactive = true;
	}
	
	public void TreeGrown() {
		hose.MoveOut();
		rainBow.animation.Play();
		rainBow.renderer.enabled = true;
		pile.animation.Play();
		// The sparkle plays only on the first call, even if TreeGrown runs more than once.
		if (!sparkled) {
			sparkled = true;
			sparkle.Sparkle();
		}
		
		Invoke ("ToNextStep", 3.0f);
	}
	
	void stopsparkle() {
	}
	
	void ToNextStep() {
		// The guard means completion is reported once, and only after StartStep. Repeated
		// TreeGrown calls queue ToNextStep again, but those later calls do nothing.
		if (stepactive) {
			pile.active = false;
			stepactive = false;
		var stepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;		
		stepManager.StepComplete();
		}
	}
}
