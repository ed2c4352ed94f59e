/*
 * Runs the watering step for the chosen fruit: the hose moves in and the vegetables grow. Once
 * every vegetable reports its animation finished, the hose moves out, the area sparkles and the
 * manager is told the step is complete. Start reads the fruit type from GameStepManager once and
 * derives the animation names that StopGrowPlants passes to each VegetableParent.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game4Step3 : MonoBehaviour {
	private List<GameObject> vegetables;
	private List<GameObject> seedlings;
	private GameStepManager manager;
	
	private int listCount;
	private bool isSeedlingFadedOut = false;
	
	private GameObject waterTube;
	
	private int readyVegetables = 0;
	
	private bool isFinished = false;
	
	private WateringPipe hose;
	
	private string step1AnimationName;
	
	private string animationName = string.Empty;
	
	// Use this for initialization
	void Start () {
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		hose = transform.Find("hose").GetComponent<WateringPipe>();
		
		vegetables = GetChildsFrom("Vegetables");
		seedlings = GetChildsFrom("Seedlings");
		
		// Any fruit type other than Potato takes the carrot animations.
		animationName = manager.fruitType == FruitType.Potato ? "growpotato" : "growcarrot";
		step1AnimationName = manager.fruitType == FruitType.Potato ? "GrowPotatoStep1" : "GrowCarrotStep1";
		
		PrepareFruitType();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void PrepareStep() {
		StartAndHaltAnimation();
		hose.MoveIn();
	}
	
	void StartStep() {
		
	}
	
	private void PrepareFruitType() {
		Vector3 hiddenScale = new Vector3(0.0f, 0.0f, 1.0f);
		
		// Both fruit children of every vegetable start at zero scale, whichever branch runs.
		foreach(GameObject vegetable in vegetables) {
			if (manager.fruitType == FruitType.Carrot) {
		        vegetable.transform.Find("Carrot").localScale = hiddenScale;
				vegetable.transform.Find("Potato").localScale = hiddenScale;
		    }
			else {
			    vegetable.transform.Find("Potato").localScale = hiddenScale;  
				vegetable.transform.Find("Carrot").localScale = hiddenScale; 
			}
		}
		
	}
	
	private List<GameObject> GetChildsFrom(string parentObjectName) {
		List<GameObject> childs = new List<GameObject>();
		Transform parentObject = transform.FindChild(parentObjectName).transform;
		foreach (Transform child in parentObject) {
			childs.Add(child.gameObject);
		}
		return childs;
	}
	
	private void StartAndHaltAnimation() {
	}
	
	public void GrowPlants() {
	}
	
	public void StopGrowPlants() {
		// After EndStep, further pause requests are ignored.
		if (isFinished) {
			return;
		}
		
		foreach (GameObject vege in vegetables) {
            vege.GetComponent<VegetableParent>().PauseAnimation(step1AnimationName, animationName);
		}
	}
	
	public void VegetableAnimationFinished() {
		readyVegetables += 1;
		// With four vegetables, the fourth call starts the finish; EndStep runs 1.5 s later and
		// the manager hears 2 s after that.
		if (readyVegetables >= vegetables.Count) {
			hose.MoveOut();
			EmitStars();
			Invoke("EndStep", 1.5f);
		}
	}
	
	void EndStep () {
		isFinished = true;
        Invoke("ToNextStep", 2.0f);
    }
	
	void EmitStars() {
		// This uses the first AreaSparkle found on this object or its children.
		AreaSparkle sparkle = GetComponentInChildren<AreaSparkle>();
        sparkle.Sparkle();
	}
	
	void ToNextStep () {
        manager.StepComplete();
    }
}
