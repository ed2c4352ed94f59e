/*
 * Runs the corn-peeling step. On start the basket slides in at 1 s, the corn with cornId 1 moves
 * in at 2 s, and spiders spawn at once. NextStep is called when no further corn is found; it
 * removes the spiders and, two seconds later, hands the basket to EndSequence.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game5Step4 : MonoBehaviour {
	private float spiderShowMinTime;
	private float spiderShowMaxTime = 30;
	private BasketBehavior basket;
	// Use this for initialization
	void Start () {
		basket = transform.GetComponentInChildren<BasketBehavior>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void PrepareStep(){
	}

	private void StartStep(){
		float showBasketTime = 1f;
		Invoke("ShowBasket",showBasketTime);
		float showCornTime = 2f;
		Invoke("ShowCorn",showCornTime);
		GameObject.Find("SpiderSpawner").GetComponent<spiderspawner>().SpawnSpiders();
	}

	public void NextStep(){
		GameObject.Find("SpiderSpawner").GetComponent<spiderspawner>().DestroySpiders();
		Invoke("ShowAnimal",2f);
	}

	private void ShowAnimal(){
		UnityObjectHelper.FindObjectByType<EndSequence>().HandOverBasketControlAndShow(basket.gameObject);
	}

	private void ShowBasket(){
		basket.SlideIn();
	}
	
	private void ShowCorn(){
		List<PeelCornBehavior> corns = new List<PeelCornBehavior>(FindObjectsOfType( typeof(PeelCornBehavior) ) as PeelCornBehavior[]);
		// If no corn has cornId 1, nothing moves in from here.
		PeelCornBehavior firstCorn = corns.Find(corn => corn.cornId == 1);
		if(firstCorn != null){
			firstCorn.ShowNextCorn(1);
		}
	}
}
