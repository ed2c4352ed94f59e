/*
 * Runs the leaf-sweeping step. PrepareStep shows the broom in the panda's hand and spawns the
 * leaves. Mess calls LeavesRemoved once enough leaves are gone, and that ends the step.
 */
using UnityEngine;

public class Game8Step1 : MonoBehaviour {
	Broom broom;
	
	Mess mess;
	
	void Start () {
	}
	
	void Update () {
	}
	
	void PrepareStep () {
		broom = transform.Find("Broom").GetComponent<Broom>();
		transform.Find("PandaHand").GetComponent<PandaHand>().Show (broom.gameObject);
		transform.Find("Mess").GetComponent<Mess>().SpawnLeaves();

	}	
	
	void StartStep () {
		
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
	}

	/// <summary>
	/// Sends the broom out, sparkles the area and plays the star sound, then reports completion to
	/// GameStepManager two seconds later.
	/// </summary>
	public void LeavesRemoved() {
		broom.MoveTo(transform.Find("broomoutposition").position);
		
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
