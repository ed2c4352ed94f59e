/*
 * Drags the tree back to the position it had in Awake. On touch, the tree is put on that
 * position's z plane, begins following the pointer, and tells Game2Step3 that it was taken. On
 * each frame while dragging, the tree snaps into place once it is within 0.2 units of the target.
 * When it snaps, dragging and its collider are turned off, dust, sound and sparkle play, the soil
 * is hidden, the hole frame is updated, and the step completes two seconds later.
 */
using UnityEngine;

public class DraggingTree : MonoBehaviour {

	Vector3 targetPosition;
	bool active = false;
	Renderer renderer;
	bool dragging = false;
	ParticleEmitter dust;
	AudioSource sound;
	Game2Step3 step;
	
	// Use this for initialization
	void Awake () {	
		// The starting position is the drop target. Touch and the snap both rely on this value.
		targetPosition = transform.position;
	}
	
	void Start()
	{
		dust = GameObject.Find("step3dust").GetComponent<ParticleEmitter>();	
		dust.emit = false;
		sound = transform.Find("sound").GetComponent< AudioSource >();
		step = GameObject.Find("step3").GetComponent<Game2Step3>();
		renderer = (Renderer)GetComponentInChildren(typeof(Renderer));
	}
	
	public void Show() 
	{
		
		renderer.enabled = true;
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
    {
		Vector3 pos = transform.position;
		pos.z = targetPosition.z;
		transform.position = pos;
		dragging = true;
		step.Take();
		
		
    }
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
    {
		dragging = false;
    }
	
	// Update is called once per frame
	void Update () {
		if (dragging)
		{
			float distance = Vector3.Distance(targetPosition, transform.position);
			Debug.Log("distance " + distance);
			// Distance is measured before the move below, so the snap uses the position from the
			// previous frame.
			if ( distance <= 0.2f)
			{
				transform.position = targetPosition;
				// Turning off the collider stops touches on the planted tree, so dragging cannot
				// start again.
				collider.enabled = false;
				dragging = false;
				dust.Emit();
				sound.audio.Play();
		
			   	GameObject.Find("Step2Sparkle").GetComponent<AreaSparkle>().Sparkle(); 
			
				Invoke ("ToNextStep", 2.0f);	
				
				transform.Find("soil").renderer.enabled=false;
				
				step.HoleUpdate();
				
				
			}
			else
			{
				Vector3 newPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
				newPos.z = transform.position.z;
				transform.position = newPos;
			}
			
		}
		
	}
	
	void ToNextStep() {
		var stepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;		
		stepManager.StepComplete();
	}
}
