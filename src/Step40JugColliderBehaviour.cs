/*
 * Tilts the Step40 jug while this collider stays in the collider named jugArea and rights it when
 * it leaves; TurnTheJug ignores repeated calls that do not change the tilt.
 */
using UnityEngine;

public class Step40JugColliderBehaviour : MonoBehaviour {
	
	private Step40JugBehaviour jug;
	
	void Start (){
		jug = FindObjectOfType(typeof(Step40JugBehaviour)) as Step40JugBehaviour;
	}
	void Update (){
	}
	
	void OnTriggerStay (Collider collider){
		if(collider.name == "jugArea"){
			jug.TurnTheJug(true);
		}
	}
	void OnTriggerExit (Collider collider){
		if(collider.name == "jugArea"){
			jug.TurnTheJug(false);
			Debug.Log("OnTriggerExit");
		}
	}
}
