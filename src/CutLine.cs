/*
 * Lets the player drag along a cut line. Touching hides the line's renderer and enables a trigger
 * collider, which then follows the pointer's x each frame while keeping its y and z. Releasing
 * disables the trigger, shows the line again unless the drag sequence has finished, and stops the
 * GameObjectDragSequence check. DragSequenceComplited hides the line and deactivates it.
 */
using UnityEngine;

public class CutLine : MonoBehaviour
{
	private GameObjectDragSequence dragSequence;
	
	private bool isActive;
	private bool isTouched;
	private bool isSequenceComplited;
	
	private GameObject currentObject;
	private GameObject trigger;
	private int objectsTouched;

	public Game1Step1 step;
	private AreaSparkle sparkle;

	private AudioSource ripsound;

	void Start() 
	{
		ripsound = GameObject.Find("sound09").GetComponent<AudioSource>();
		
		trigger = transform.Find ("trigger").gameObject;
		// The trigger stays disabled until a touch enables it.
		trigger.collider.enabled = false;
		
		dragSequence = GetComponentInChildren<GameObjectDragSequence>();
	}
	
	void Update() 
	{
 		// The trigger ignores the pointer until SetActive(true) is called.
 		if(!isActive) return;
		
		if(isTouched)
		{
			Vector3 vector = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector3 newPos = trigger.transform.position;
			
			newPos.x = vector.x;
			newPos.y = trigger.transform.position.y;
			newPos.z = trigger.transform.position.z;
			trigger.transform.position = newPos;
		}
	}
	

	void Sparkle()
	{
	}

	public void SetActive(bool active)
	{
		isActive = active;
		if(!isActive) dragSequence.StopChecking();
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		isTouched = true;	
		renderer.enabled = false;
		trigger.collider.enabled = true;
	}
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		isTouched = false;	
		trigger.collider.enabled = false;
		
		if(!isSequenceComplited)
			renderer.enabled = true;
		
		dragSequence.StopChecking();
	}
	
	public void DragSequenceComplited()
	{
		renderer.enabled = false;
		SetActive(false);
		isSequenceComplited = true;
	}

}
