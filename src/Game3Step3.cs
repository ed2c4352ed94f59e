using UnityEngine;

/// <summary>
/// Step with no setup; it only advances one second after GoToNextStep.
/// </summary>
public class Game3Step3 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
    }

    void PrepareStep () {
        
    }

    void StartStep () {
        
    }
    
	public void	GoToNextStep() {
		Invoke ("ToNextStep", 1f);
    }
    
	void ToNextStep() {
		GameStepManager gameStepManager = (GameStepManager)FindObjectOfType(typeof(GameStepManager));
		gameStepManager.StepComplete();
	}
}
