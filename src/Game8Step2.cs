/*
 * Runs the mowing step. PrepareStep shows the mower in the panda's hand, and StartStep plays its
 * entry animation. Update polls the CutOutImage until little grass is left, then sends the mower
 * out and finishes the step.
 */
using UnityEngine;

public class Game8Step2 : MonoBehaviour {
	public GameObject grassPrefab;
	
	int numGrass = 20, remainingGrass;
	
	LawnMower mower;
	
	CutOutImage field;
	# pragma warning disable 414
	bool done = false;
	# pragma warning restore 414
	
	void Start () {
		field = UnityObjectHelper.FindObjectByType<CutOutImage>();
	}
	
	void Update () {
		// The done flag is checked first so this block runs only once. After Destroy, the field is
		// gone, and polling it again would fail.
		if(!done && field.GetRemainingPercentage() <= 0.1f) {
			done = true;
			Destroy(field.gameObject);
			GrassDone();
		}
	}
	
	
	void PrepareStep () {
		mower = transform.Find("mower").GetComponent<LawnMower>();
		transform.Find("pandahand").GetComponent<PandaHand>().Show (mower.gameObject);
		
	}
	
	void StartStep () {
		mower.MoveIn();
	}
	
	void GrassDone() {
		// Moves the mower out, sparkles the area, plays the star sound and reports completion to
		// GameStepManager after two seconds.
		mower.MoveTo(transform.Find("moweroutposition").position);
		
		transform.Find("sparkle").GetComponent<AreaSparkle>().Sparkle();
		
		AudioSource Sstar=GameObject.Find("Sstar").GetComponent<AudioSource>();//找到并赋值
		Sstar.audio.Play();//音效打开 
		Debug.Log("done");
		
		Invoke("ToNextStep",2f);
		
	}
	void ToNextStep () {
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
	}
}
