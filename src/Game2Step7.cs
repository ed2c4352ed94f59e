/*
 * Fruit-picking step. Start sets the basket to the start of its animation and removes every fruit
 * and tree under "tree" that does not match the fruit type. StartStep slides the basket in with
 * its sound and marks the step active. BasketTrigerBehaviour calls FruitCollected once all fruit
 * is accounted for. After a two-second sparkle, EndStep moves every collectfruit object under the
 * basket and hands the basket to EndSequence.
 */
using UnityEngine;

public class Game2Step7 : MonoBehaviour {
	FruitType fruitType;
	string fruit = string.Empty;
	bool car = false;
	bool stepactive = false;
	Animation basket;
	AudioSource basketSlideInSound;
	
	void PrepareStep () {
	}
	
	void StartStep() {
		
		basket.Play();
		// Also restarts from zero the first Animation found under a scene object named "Basket".
		AnimationHelper.SetToPercentageAndPlay(GameObject.Find("Basket").GetComponentInChildren<Animation>(),0);
		basketSlideInSound.Play();
		
		stepactive = true;
		
	}
	
	// Use this for initialization
	void Start () {
		basketSlideInSound = transform.Find("BasketSlideInSound").GetComponent< AudioSource >();	
		basket = transform.Find("Basket").GetComponent<Animation>();
		AnimationHelper.SetToPercentage(basket,0);
		
		var gameStepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		fruitType = gameStepManager.fruitType;
		Debug.Log("fruit type: " + gameStepManager.fruitType);
		switch (gameStepManager.fruitType) {
		case FruitType.Apple:
			fruit = "apple";
			TryDestroy("orange");
			TryDestroy("banana");
			TryDestroy("coconut");
			TryDestroy("palmtree");			
			break;
		case FruitType.Orange:
			fruit = "orange";
			TryDestroy("apple");
			TryDestroy("banana");
			TryDestroy("coconut");
			TryDestroy("palmtree");
			break;
		case FruitType.Banana:
			fruit = "banana";
			TryDestroy("orange");
			TryDestroy("apple");
			TryDestroy("coconut");
			TryDestroy("normaltree");
			break;
		case FruitType.Coconut:
			fruit = "coconut";
			TryDestroy("orange");	
			TryDestroy("banana");	
			TryDestroy("apple");
			TryDestroy("normaltree");
			break;
		}
	}
	
	void TryDestroy(string name) {
		Transform other = transform.Find("tree/" + name);
		if (other != null) {
			Destroy(other.gameObject);
		}
	}
	
	public void FruitCollected() {
		transform.Find("AreaSparkle3").GetComponent<AreaSparkle>().Sparkle(); 
		Invoke ("EndStep", 2.0f);
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	void EndStep() {
		// Runs only after StartStep and only once. If FruitCollected comes before the step starts,
		// the sparkle plays but nothing is handed over.
		if (stepactive) {
			stepactive = false;
		collectfruit[] fruits= UnityObjectHelper.FindObjectsByType<collectfruit>();
		
		foreach(var fruit in fruits)
		{
			// Parenting the fruit to the basket makes them move with it during the end sequence.
			fruit.transform.parent = basket.transform;
			
		}
		
		UnityObjectHelper.FindObjectByType<EndSequence>().HandOverBasketControlAndShow(basket.gameObject);
		}
	}
}
