/*
 * Stops the seed's drag when it enters the trigger of an object carrying Step2Collider2Behaviour.
 * It then switches that collider off so it cannot fire again and tweens the seed onto it in a
 * quarter second, after which iTween calls FallDowned on that collider's object.
 */
using UnityEngine;

public class SeedColliderBehaviour : MonoBehaviour
{

	GameObject seed;
	int seedsPlaced=0;
	Game3Step2 step2;
	// Use this for initialization
	void Start ()
	{
		seed = GameObject.Find ("Step2/Seed");
		step2 = GameObject.FindObjectOfType (typeof(Game3Step2)) as Game3Step2;
		//<---Find Game3Step2script
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider co){
		if(co.GetComponent<Step2Collider2Behaviour>()){			//判断是否碰到了Collider2
			seed.GetComponent<Drag>().StopDragging();		//Seed停止Drag
			co.enabled = false;					//Collider2的Collider关闭

			seedsPlaced += 1;
			iTween.MoveTo(seed,iTween.Hash(
				"position", co.transform.position,				
				"time", 0.25f,
				"easetype", iTween.EaseType.linear,
				"oncomplete", "FallDowned",
				"oncompletetarget", co.gameObject							
				));
		}
	}
}
