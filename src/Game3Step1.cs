/*
 * Runs the digging step. StartStep points the panda hand at the shovel, TakeHand withdraws it, and
 * DigFinished waits one second before reporting completion to the GameStepManager.
 */
using UnityEngine;

public class Game3Step1 : MonoBehaviour {
    private GameObject  shovel;
    private PandaHand   pandaHand;

	// Use this for initialization
	void Start () {
        pandaHand   =   transform.Find("PandaHand").GetComponent<PandaHand>();

        shovel      =   transform.Find("shovel").gameObject;
    }

    // Update is called once per frame
    void Update () {
	
	}

    void PrepareStep () {
        
    }

    void StartStep () {
        pandaHand.Show(shovel);
    }

    public void TakeHand () {
        pandaHand.Take ();
    }

    public void DigFinished()   {
        // The delay uses Invoke by name, so ToNextStep looks up the manager only when it fires.
        Invoke("ToNextStep", 1f);
    }

    void ToNextStep() {
        GameStepManager gameStepManager = (GameStepManager)FindObjectOfType(typeof(GameStepManager));
        gameStepManager.StepComplete();
    }
}
