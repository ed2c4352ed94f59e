/*
 * Tilts the jug while this collider stays in the collider named jugArea and rights it on exit.
 * Repeated stay calls change nothing, because TurnTheJug only acts when the tilt state changes.
 */
using UnityEngine;

public class JugColliderBehaviour : MonoBehaviour {

	private JugBehaviour jug;
	 
	void Start (){
		jug = FindObjectOfType(typeof(JugBehaviour)) as JugBehaviour;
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
		}
	}
}
