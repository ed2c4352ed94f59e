using UnityEngine;

/// <summary>
/// Forwards containers that stay inside the water stream to the jug, which only grows them while
/// water is emitting.
/// </summary>
public class JugWaterCollider : MonoBehaviour
{
	WateringJug jug;
	
	
	// Use this for initialization
	void Start ()
	{
		jug = FindObjectOfType(typeof(WateringJug)) as WateringJug;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerStay(Collider collider)
	{
		jug.GrowPlantIn(collider.gameObject);
	}
	
	void OnTriggerExit(Collider collider)
	{
		jug.StopGrowPlantIn(collider.gameObject);
	}
}
