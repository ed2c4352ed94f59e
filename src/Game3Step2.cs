/*
 * Runs the seeding step. StartStep shows the panda hand just above the seed, which is the child
 * carrying a Drag component; TakePandaHand hides it once; GoToNextStep waits 1.5 s before
 * reporting completion to the GameStepManager.
 */
using UnityEngine;

public class Game3Step2 : MonoBehaviour {
    private PandaHand pandaHand;
    private GameObject seed;

    /// <summary>
    /// Makes repeated TakePandaHand calls reach Take only once after each Show.
    /// </summary>
    private bool handVisiable;

    // Use this for initialization
    void Start () {
        pandaHand   =   GetComponentInChildren<PandaHand>();
        seed        =   GetComponentInChildren<Drag>().gameObject;
    }

    // Update is called once per frame
    void Update () {
        
    }

    void PrepareStep () {
        
    }

    void StartStep () {
        ShowPandaHand();
    }

    public void ShowPandaHand()  {
        handVisiable        =   true;
        
        // Places the hand 0.1 units above the seed.
        Vector3 offset    =   new	Vector3(0f, 0.1f, 0f);
        pandaHand.Show(seed, offset);
    }

    public void TakePandaHand () {
        if(handVisiable)    {
            pandaHand.Take ();

            handVisiable = false;
        }
    }

	public void	GoToNextStep() {
		Debug.Log("GoToNextStep");
		
		Invoke ("ToNextStep", 1.5f);
	}
	
	void ToNextStep() {
		GameStepManager gameStepManager = (GameStepManager)FindObjectOfType(typeof(GameStepManager));
		gameStepManager.StepComplete();
	}
}
