/*
 * Marks where a tool belongs. Trigger contacts are ignored for the first 1.5 seconds. After that,
 * only the assigned toolToPlace entering the trigger calls GardenTool.ToolPlaced with this target.
 */
using UnityEngine;

public class ToolTarget : MonoBehaviour {
	public GameObject toolToPlace;
	bool placingEnabled = false;
	
	// Use this for initialization
	void Start () {
		Invoke("EnablePlacing", 1.5f);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void EnablePlacing() {
		Debug.Log("Placing tools enabled");
		placingEnabled = true;	
	}
	
	void OnTriggerEnter(Collider other) {
		if (!placingEnabled) {
			return;
		}
		
		if (other.gameObject == toolToPlace) {
			other.gameObject.GetComponent<GardenTool>().ToolPlaced(gameObject);
		}
	}
}
