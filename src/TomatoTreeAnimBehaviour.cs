/*
 * Handles one tomato tree's watering visuals: the water scale moves one step per call, and
 * AnimationEnd counts finished trees in a static counter, moving the jug out and the step on once
 * two are done.
 */
using UnityEngine;

public class TomatoTreeAnimBehaviour : MonoBehaviour
{

	static int plantedCount=0;
	Step4SproutBehaviour sprout;
	AreaSparkle sparkle;
	bool isPlaying;
	Game3Step4 step;
	Transform tree;
	GameObject water;
	JugBehaviour jug;

	// Use this for initialization
	void Start ()
	{
		plantedCount = 0;
		jug = GameObject.FindObjectOfType(typeof(JugBehaviour)) as JugBehaviour;
		step = GameObject.FindObjectOfType (typeof(Game3Step4)) as Game3Step4;
		sprout = transform.parent.GetComponent<Step4SproutBehaviour>();                                   //<---Find Step4SproutBehaviour
		sparkle = GetComponentInChildren<AreaSparkle>();
		water = transform.Find("water").gameObject;
		tree = transform.Find ("tree");
	}
	// Update is called once per frame
	void Update ()
	{
	}

	public void PlayWaterToBigAnimation ()
	{
		// Each call grows all axes by 2 times deltaTime, so from zero at 60 frames a second it
		// takes about 30 calls, then clamps to exactly one; only x is checked.
		float scaleX = water.transform.localScale.x;
		if(scaleX >= 1.0f){
			water.transform.localScale = Vector3.one;
			return;
		}
		water.transform.localScale += Vector3.one * Time.deltaTime * 2.0f;
	}
	public void PlayWaterToSmall ()
	{
		float scaleX = water.transform.localScale.x;
		if(scaleX <= 0.0f){
			water.transform.localScale = new Vector3();
			return;
		}
		// Shrinks at half the grow rate and clamps to zero once x reaches 0 or below.
		water.transform.localScale -= Vector3.one * Time.deltaTime;
	}
	public void DisappearTree(){
		tree.renderer.enabled = false;
	}

	void AnimationEnd ()
	{
		collider.enabled = false;
		sparkle.Sparkle ();
		// Static and reset in each tree's Start, so any two AnimationEnd calls, from the same tree
		// or from two trees, move the step on.
		plantedCount ++;
		if (plantedCount >= 2) {
			jug.MoveOut();
			step.GoToNextStep ();													//<---Call Step4Script GoToNextStep()
		}
	}

	public GameObject GetWater ()
	{
		return water;
	}
}
