/*
 * Tilts the scene's WateringJug while any collider stays in this trigger, and levels it when one
 * leaves.
 */
using UnityEngine;

public class JugAreaCollider : MonoBehaviour {
	
	WateringJug jug;
	
	void Start () {
		jug = FindObjectOfType(typeof(WateringJug)) as WateringJug;
	}
	
	void Update () {
	
	}
	
	void OnTriggerStay(Collider collider)
	{
		jug.TurnTheJug(true);
	}
	
	void OnTriggerExit(Collider other)
	{
		jug.TurnTheJug(false);
	}
}
