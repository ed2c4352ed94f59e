using UnityEngine;

public class SiftStep : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void PrepareStep(){
		SiftBox siftBox = FindObjectOfType( typeof(SiftBox) ) as SiftBox;
		// Pieces are placed during preparation, so they exist before the step starts.
		siftBox.PlacePieces();
	}
	
	private void StartStep(){
		
	}

	public void End(){
		GameStepManager stepManager = UnityObjectHelper.FindObjectByType<GameStepManager>();
		stepManager.StepComplete();
	}
}
