/*
 * Finds the scene's WateringJug at Start and keeps it; entering its trigger has no effect.
 */
using UnityEngine;

public class JugCollider : MonoBehaviour
{
	WateringJug jug;
	
	
	void Start ()
	{
		jug = FindObjectOfType(typeof(WateringJug)) as WateringJug;
	}
	
	void Update ()
	{
	
	}
	
	void OnTriggerEnter(Collider collider)
	{
	}
}
