/*
 * Turns fast sideways rubbing over this object into a finished dig. Moves add frame time to a
 * timer, and after one second the hole is shown and the GameStepManager is told the step is
 * complete.
 */
using UnityEngine;

public class DigAHoleBehaviour : MonoBehaviour {
	
	private GameObject pandaHand;
	private GameObject Step1Hole;
	private GameObject Step1Sprout;
	private float touchTimer;
	
	// Use this for initialization
	void Start () {
		//init some variables
		touchTimer = 0f;
		
		//get the panda hands
		pandaHand = GameObject.Find("Step1PandaHand");
		
		//get the sprout
		Step1Sprout = GameObject.Find("Step1Sprout");
		
		//get the hole
		Step1Hole = GameObject.Find("Step1Hole");
	}
	

	void Update () {
	}
	
	void OnTouchMove( UnityInputDetectorTouch touch)
	{
		// Mouse X is the horizontal mouse movement since the last frame, so only frames that move
		// more than 0.5 either way add time.
		if(Input.GetAxis("Mouse X")>0.5f || Input.GetAxis("Mouse X")<-0.5f)
		{
			touchTimer+=Time.deltaTime;
		}
		
		if(touchTimer>1f)
		{
			Step1Hole.renderer.enabled = true;
			collider.enabled = false;
			touchTimer = 0f;
			ToNextStep();
		}
	}
	
	private void ToNextStep()
	{
		GameStepManager gsm = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		gsm.StepComplete();
	}
}
