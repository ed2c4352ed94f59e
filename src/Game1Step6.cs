/*
 * Runs the ending stage. Start hides the basket by scaling it to zero and turns off every
 * SeedContainer collider below this object. PrepareStep puts each container at the end of its
 * animation and readies it for the end sequence, and StartStep spawns spiders, restores the
 * basket, plays its animation and plays a sound 0.2 s later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game1Step6 : MonoBehaviour
{

	GameObject basket;
	
	void Start()
	{
		basket = transform.Find("EndSequenceBasket").gameObject;
		// A zero scale hides the basket while it stays active; BasketIn restores it to
		// Vector3.one, not to any scale set in the scene.
		basket.transform.localScale = Vector3.zero;

		DisableContainerColliders();
	}
	
	void PrepareStep()
	{
		SeedContainer[] containers = GetComponentsInChildren<SeedContainer>();
		foreach(SeedContainer container in containers) {
			// The manager is looked up inside the loop, once per container, and the result is the
			// same each time.
			GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
			container.SetType(manager.fruitType, false);
			container.SetAnimationPositionToEnd();
			container.PrepareForEndSequence();
		}
	}
	
	public void PickingComplete()
	{
	}
	
	void StartStep()
	{
		GameObject.Find("SpiderSpawner").GetComponent<spiderspawner>().SpawnSpiders();
		
		BasketIn();
	}
	
	void Update ()
	{
	}
	
	void BasketIn()
	{
		basket.transform.localScale = Vector3.one;
		basket.animation.Play();
		
		Invoke("PlayBasketinSound", 0.2f);
	}
	
	void PlayBasketinSound()
	{
		GameObject.Find("sound61").GetComponent<AudioSource>().audio.Play();
	}
		
	void DisableContainerColliders()
	{
		List<SeedContainer> containers = new List<SeedContainer>(GetComponentsInChildren<SeedContainer>());
		foreach(SeedContainer c in containers) {
			c.gameObject.collider.enabled = false;
		}
	}
}
