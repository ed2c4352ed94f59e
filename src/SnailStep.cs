using UnityEngine;

/// <summary>
/// Holds the snail round and reports to GameStepManager once the last snail has gone.
/// </summary>
public class SnailStep : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Spawning snails is left to the plant child.
	/// </summary>
	void PrepareStep(){
		SnailPlant plant = transform.Find("plant").GetComponent<SnailPlant>();
		plant.Prepare();
	}
	
	void StartStep(){
		
	}
	
	public void End() {
		GameStepManager mgr = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		mgr.StepComplete();
	}
}
