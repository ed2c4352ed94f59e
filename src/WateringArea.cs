using UnityEngine;

public class WateringArea : MonoBehaviour {
	
	Game4Step3 step;
	GameStepManager manager;
	
	string animationName;
	string step1AnimationName;
	
	AudioSource growSound;
	
	bool touchingPlant = false;
	bool allowPlaySound = true;
	
	// Use this for initialization
	void Start () {
		step = FindObjectOfType(typeof(Game4Step3)) as Game4Step3;
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		animationName = manager.fruitType == FruitType.Potato ? "growpotato" : "growcarrot";
		step1AnimationName = manager.fruitType == FruitType.Potato ? "GrowPotatoStep1" : "GrowCarrotStep1";
		growSound = GameObject.Find("sound03").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// touchingPlant is cleared before every physics step and set again by OnTriggerStay, so a
		// step with no growing plant in the trigger fades the grow sound out over 0.5 s and
		// pauses it.
		if (touchingPlant == false && allowPlaySound == false) {
			touchingPlant = false;
			Debug.Log ("pause");
			allowPlaySound = true;
			step.StopGrowPlants();
			growSound.GetComponent<AudioVolumeControl>().FadeOut(0.5f, false);
			Invoke("StopGrowSound", 0.5f);
		}
	}
	
	void FixedUpdate () {
		touchingPlant = false;
	}
	
	void OnTriggerStay(Collider other) {
		
		VegetableParent vegetable = other.GetComponent<VegetableParent>();
		
		if (vegetable != null && vegetable.isGrown == false) {
			
			touchingPlant = true;
			
			vegetable.PlayAnimation(step1AnimationName, animationName);
			// allowPlaySound keeps the sound from restarting each frame; cancelling the pending
			// pause stops a fade-out from cutting off a restarted sound.
			if (allowPlaySound) {
				Debug.Log ("play");
				allowPlaySound = false;
				CancelInvoke("StopGrowSound");
				growSound.Play();
				growSound.GetComponent<AudioVolumeControl>().FadeIn(0.5f);
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
	}
	
	void StopGrowSound() {
		growSound.Pause();
	}
}
