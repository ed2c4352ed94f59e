using UnityEngine;
/// <summary>
/// 
/// Controls wheat flying into basket animation and animal showing scripts.
/// 
///</summary>

public class Game6Step5 : MonoBehaviour {
GameObject basket;
/// <summary>
/// Kept true after the hand-over so the end sequence is started once.
/// </summary>
bool showingAnimal = false;
// Use this for initialization
bool active = false;
	void PrepareStep() {
	}
	
	void StartStep () {
		active = true;
		basket.animation.Play();


	}
	void Start () {
		basket = transform.Find ("basket").gameObject;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!active) {
			return;
		}
		if(showingAnimal) return;
		// The basket is handed over when its animation stops playing.
		if(!basket.animation.isPlaying) {
			showingAnimal = true;
			UnityObjectHelper.FindObjectByType<EndSequence>().HandOverBasketControlAndShow(basket);
		}
	}
}
