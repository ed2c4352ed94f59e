/*
 * Runs the jug step. StartStep shows the hand on the jug, and GoToNextStep hides the hand by
 * scaling it to zero, then after 3 s moves the jug aside and reports completion to the
 * GameStepManager.
 */
using UnityEngine;

public class Game3Step4 : MonoBehaviour {

    PandaHand   hand;
    GameObject	jug = null;

    // Use this for initialization
    void Start () {
        jug     =   transform.Find("jug").gameObject;
        hand    =   GetComponentInChildren<PandaHand>();
    }
    
    // Update is called once per frame
    void Update () {

    }

    void PrepareStep () {
        
    }

    void StartStep () {
        hand.Show(jug);
    }

    void ToNextStep()
    {
        // The jug only moves after the 3 s delay, so it stays where it is until then.
        jug.transform.localPosition =   new Vector3(-3f, 0f, 0f);
        
        GameStepManager	gameStepManager = (GameStepManager)FindObjectOfType(typeof(GameStepManager));
        gameStepManager.StepComplete();
    }

    public void GoToNextStep() {
        // Zero scale hides the hand without calling Take.
        hand.transform.localScale   =   Vector3.zero;
        Invoke("ToNextStep", 3f);
    }
}
