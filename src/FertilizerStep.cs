/*
 * Runs the fertilizer step: it picks a random powder material and one of four ditch shapes,
 * destroys the other shapes, and shows a PandaHand at the fertilizer bag. Awake draws the color
 * and Start draws the shape and looks up scene objects, so PrepareStep depends on Start having
 * run. FertilizerSequenceComplete grows the tree and plays the chosen ditch's fade. It then
 * sparkles at 3 seconds and reports completion to GameStepManager at 5 seconds.
 */
using UnityEngine;

public class FertilizerStep : MonoBehaviour
{
	bool active = false;
	FertilizerBag fertilizer;
	ParticleRenderer powder;
	AreaSparkle sparkle;
	GameObject line;
	public Material powder01; public Material powder02; public Material powder03; public Material powder04;
	Component[] piles;
	public int randomcolor;
	int randomshape;
	Animation ditchfade;
	
	
	/// <summary>
	/// Hand position relative to the fertilizer bag, passed to PandaHand.Show.
	/// </summary>
	Vector3 offset = new Vector3(-0.25f, -0.2f, 0);
	
	// Use this for initialization
	void Awake ()
	{	
		// BetterRandomInt includes both bounds, so this picks one of the four powder materials
		// that PrepareStep's switch handles.
		randomcolor = Mathf2.BetterRandomInt(1,4);		
	}
	
	void Start ()
	{
		powder = GameObject.Find("powder").GetComponent<ParticleRenderer>();
		
		// Drawn in Start, unlike randomcolor, so it has its value only once Start has run.
		randomshape = Mathf2.BetterRandomInt(1,4);
		
		fertilizer = (FertilizerBag)transform.Find("fertilizer").GetComponent(typeof(FertilizerBag));
		
		sparkle = (AreaSparkle)GameObject.Find("AreaSparkle2").GetComponent(typeof(AreaSparkle));
	}
	
	void Update ()
	{

	}
	
	void PrepareStep()
	{
		
		// A value outside 1 to 4 leaves the particle renderer's current material.
		switch(randomcolor)
		{ 
			case 1: powder.material = powder01; break;
			case 2: powder.material = powder02; break;
			case 3: powder.material = powder03; break;
			case 4: powder.material = powder04; break;
		}
		
		switch(randomshape)
		{ 
			// The kept ditch is found scene-wide with GameObject.Find, while the other three are
			// removed only from this object's children.
			case 1: ditchfade = (Animation)GameObject.Find ("ditchcircle").GetComponent (typeof(Animation)); 
			TryDestroy ("ditchup");
			TryDestroy ("ditchdown");
			TryDestroy ("ditchsquare");
			break;
			
			case 2: ditchfade = (Animation)GameObject.Find ("ditchup").GetComponent (typeof(Animation));
			TryDestroy ("ditchcircle"); 
			TryDestroy ("ditchdown");
			TryDestroy ("ditchsquare");
			break;
			
			case 3: ditchfade = (Animation)GameObject.Find ("ditchdown").GetComponent (typeof(Animation));
			TryDestroy ("ditchcircle"); 
			TryDestroy ("ditchup");
			TryDestroy ("ditchsquare");
			break;
			
			case 4: ditchfade = (Animation)GameObject.Find ("ditchsquare").GetComponent (typeof(Animation));
			TryDestroy ("ditchcircle"); 
			TryDestroy ("ditchdown");
			TryDestroy ("ditchup");
			break;
		}
		
		// Sets the kept ditch's animation to 0 percent, so the later Play in
		// FertilizerSequenceComplete fades from the start.
		AnimationHelper.SetToPercentage (ditchfade, 0f);
		
	}
	
	/// <summary>
	/// Searches direct children only; a name that is not found is skipped without error.
	/// </summary>
	void TryDestroy (string name) {
		
		Transform obj = transform.Find (name);
		
		if (obj != null) {
			Destroy (obj.gameObject);
		}
		
	}
	
	void StartStep() {
		PandaHand hand = (PandaHand)transform.Find("pandahand").GetComponent(typeof(PandaHand));
		hand.Show(fertilizer.gameObject, offset);
	}
	
	public void FertilizerInPlace() {
		active = true;
		
	}
	
	public void FertilizerSequenceComplete() {
		FertilizedTree tree = 
			(FertilizedTree)transform.Find ("fertilizedtree").GetComponent(typeof(FertilizedTree));
		tree.Grow();
		
		ditchfade.Play();
		
		Debug.Log ("FertilizerSequenceComplete");
		
		// Both delays count from this call: sparkle at 3 s, step completion at 5 s.
		Invoke("startsparkle", 3f);
		Invoke("End", 5f);
		
	}
	
	void startsparkle() {
		sparkle.Sparkle();
	}
	
	void End() {
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete ();
	}
}
