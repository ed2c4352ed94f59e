/*
 * Shows the harvest basket when the step starts and prepares every VegetableParent under this
 * object for the fruit type chosen in GameStepManager.
 */
using UnityEngine;

public class Game4Step4 : MonoBehaviour {
	private GameStepManager manager;
	public int carrotCount = 0;
	private GameObject basket;
	
	// Use this for initialization
	void Start () {
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		basket = transform.Find("EndSequenceBasket").gameObject;
		// The basket stays invisible until StartStep scales it back to full size.
		basket.transform.localScale = Vector3.zero;
		PrepareFruitType();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		BasketUp();
	}
	
	void EndStep() {
		
	}
	
	void ToNextStep () {
        manager.StepComplete();
	}
	
	void BasketUp() {
		basket.transform.localScale = Vector3.one;
		basket.animation.Play();
		// The sound follows the animation start by a tenth of a second and is looked up by name
		// across the whole scene.
		Invoke("PlayBasketinSound", 0.1f);
	}
	
	void PlayBasketinSound() {
		GameObject.Find("sound61").GetComponent<AudioSource>().audio.Play();
	}
	
	void PrepareFruitType () {
		VegetableParent[] vegetables = this.GetComponentsInChildren<VegetableParent>();
		foreach (VegetableParent vegetable in vegetables) {
			vegetable.Prepare(manager.fruitType);
		}
	}
}
