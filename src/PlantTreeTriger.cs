/*
 * While a collider carrying TomatoTreeAnimBehaviour stays in this trigger, the jug may water and
 * is given that tree as its target. On exit, watering is disabled and the tree animation paused,
 * but the target itself is kept.
 */
using UnityEngine;

public class PlantTreeTriger : MonoBehaviour {

	private JugBehaviour jug;
	
	void Start (){
		jug = FindObjectOfType(typeof(JugBehaviour)) as JugBehaviour;
	}
	
	void Update (){
	
	}
	void OnTriggerStay(Collider collider){
		TomatoTreeAnimBehaviour tomatoTree = collider.GetComponent<TomatoTreeAnimBehaviour>();
		if(tomatoTree){
			jug.SetCanWatering(true);
			jug.SetWateringTarget(tomatoTree.gameObject);
		}
	}
	void OnTriggerExit(Collider collider){
		TomatoTreeAnimBehaviour tomatoTree = collider.GetComponent<TomatoTreeAnimBehaviour>();
		if(tomatoTree){
			jug.PauseTreeAnimation();
			jug.SetCanWatering(false);
		}
	}
}
