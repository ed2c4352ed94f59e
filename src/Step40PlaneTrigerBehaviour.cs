/*
 * Uses the Step40JugBehaviour on its parent. While a sprout stays in this trigger, it records that
 * sprout on the jug and asks it to grow, which the sprout does only while its water emitter emits.
 * On exit, it clears the jug's sprout and pauses the sprout.
 */
using UnityEngine;

public class Step40PlaneTrigerBehaviour : MonoBehaviour {


	private Step40JugBehaviour jug;
	void Start (){
		jug = transform.parent.GetComponent<Step40JugBehaviour>();
	}

	void Update (){
	
	}
	private void OnTriggerStay(Collider collider){
		Step40SproutBehaviour sprout = collider.GetComponent<Step40SproutBehaviour>();
		if(sprout){
			jug.SetWateringSprout(sprout);
			sprout.PlayAnimation();
		}
	}
	private void OnTriggerExit(Collider collider){
		Step40SproutBehaviour sprout = collider.GetComponent<Step40SproutBehaviour>();
		if(sprout){
			jug.SetWateringSprout(null);
			sprout.PauseAnimation();
		}
	}
}
