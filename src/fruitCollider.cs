using UnityEngine;

/// <summary>
/// Routes touches from the drag collider to a fruit while it is held.
/// </summary>
public class fruitCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void AddListener(GameObject go){
		GetComponent<UnityInputDetectorBehaviour>().addExternalListener(go);
	}

	public void RemoveListener(GameObject go){
		GetComponent<UnityInputDetectorBehaviour>().removeExternalListener(go);
        // After removal the drag collider is switched off and stays off.
        gameObject.collider.enabled = false;
	}
}
