/*
 * Drives one bug. Ladybugs circle a point beside their start, and caterpillars only play their
 * Move animation. Insects fly between FlyTarget points shared with the other bugs, marking each
 * one they pick as occupied. BugStep must call SetFlyTargets before StartMove, because an insect
 * picks its first target straight away. A touch plays one of three scream sources at a random
 * pitch and reports the bug to BugStep, and for insects it also lowers BugStep's insect count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bug : MonoBehaviour
{
	public enum BugTypes
	{
		Catepillar,
		Ladybug,
		Insect,			
	}

	const float LadybugSpeed = 60;

	public BugTypes bugType;
	
	private tk2dAnimatedSprite animSprite;

	private bool isMoving;
	private Vector3 rotationCentre;
	private Vector3 rotationAxis;
	private float orginalZ;
	
	private List<FlyTarget> flyTargets;
	private FlyTarget oldFlyTarget;

	private BugStep step;
	
	private AudioSource bugscream1;
	private AudioSource bugscream2;
	private AudioSource bugscream3;
	
	public float maxPitchChange = 0.15f;
	private float normalPitch;

	void Start ()
	{
		animSprite = GetComponentInChildren<tk2dAnimatedSprite>();
		step = FindObjectOfType( typeof( BugStep ) ) as BugStep;

		// The centre is 0.17 units right of the start position, so a ladybug's circle has that
		// radius and passes through its starting point.
		rotationCentre = new Vector3(transform.position.x + 0.17f, transform.position.y, transform.position.z);
		// The screen's normal, pointing at the camera, so the bug circles clockwise in its plane.
		rotationAxis = Vector3.back;
		orginalZ = transform.position.z;
		
		bugscream1 = GameObject.Find("scream1").GetComponent<AudioSource>();
		bugscream2 = GameObject.Find("scream2").GetComponent<AudioSource>();
		bugscream3 = GameObject.Find("scream3").GetComponent<AudioSource>();
		normalPitch = bugscream1.audio.pitch;
	}

	void Update ()
	{
		if (!isMoving) 
			return;
		
		if (bugType == BugTypes.Ladybug) 
			MoveInCircle();
		
	}
		
	public void SetFlyTargets(List<FlyTarget> _flyTargets)
	{
		flyTargets = _flyTargets;
	}

	public void StartMove()
	{
		if (bugType != BugTypes.Insect)
		{
			// Each non-insect waits its own random 0 to 0.9 seconds before moving, which staggers
			// the starts.
			float randomTime = Random.Range(0.0f, 0.9f);
			Invoke("PlayMove", randomTime);				
		}
		else
		{
			PlayMove();		
			FlyToRandomTarget();			
		}
	}

	private void PlayMove()
	{
		isMoving = true;
		PlayMoveAnimation();		
	}

	private void OnTouch(UnityInputDetectorTouch touch)
	{
		// make the sounds of the bugs sligthly different when played back to sound more interesting
		float pitch = Random.Range(-maxPitchChange, maxPitchChange);
		bugscream1.audio.pitch = normalPitch - pitch;
		bugscream2.audio.pitch = normalPitch - pitch;
		bugscream3.audio.pitch = normalPitch - pitch;
		
		// A 0 plays the third scream, a 1 the second, and any other value the first.
		int rnd = Mathf2.BetterRandomInt(0, 3);				
		if (rnd == 0)  bugscream3.audio.Play(); 
		else if (rnd == 1)  bugscream2.audio.Play();
		else  bugscream1.audio.Play();
		
		// BugStep destroys this GameObject here, but Unity's Destroy takes effect only at the end
		// of the frame, so CheckType still runs.
		step.BugWasTouched(this.gameObject);
		CheckType();
		
	}

	void MoveInCircle()
	{		
		Vector3 rotation = transform.rotation.eulerAngles;
		// RotateAround also turns the bug itself. The following lines reset the rotation and
		// reapply the saved Euler angles with z lowered by the same step, so the bug faces along
		// its path. At 60 degrees a second, one lap takes 6 seconds.
		transform.RotateAround(rotationCentre, rotationAxis, LadybugSpeed * Time.deltaTime);
		transform.rotation = Quaternion.identity;
		rotation.z -= LadybugSpeed * Time.deltaTime;
		transform.Rotate(rotation);
	}
	
	private void PlayMoveAnimation()
	{
		animSprite.Play("Move");
		// Ladybugs re-invoke this every 1.5 seconds for as long as they live; other types play
		// Move once.
		if (bugType == BugTypes.Ladybug) Invoke("PlayMoveAnimation", 1.50f);
	}

	
	private void FlyToRandomTarget()
	 {
		int targetIndex;
		bool isTargetOccupied = true;
		do 
		{			
			// The draw repeats until it lands on a free target, so at least one target must be
			// unoccupied whenever an insect picks.
			targetIndex = Mathf2.BetterRandomInt(0, flyTargets.Count-1);
			isTargetOccupied = flyTargets[targetIndex].isOccupied;
		} while (isTargetOccupied == true);
					
		flyTargets[targetIndex].isOccupied = true;
	 	// The new target is claimed before the old one is released, so an insect never redraws the
	 	// spot it is leaving.
	 	if (oldFlyTarget)  oldFlyTarget.isOccupied = false;
		oldFlyTarget = flyTargets[targetIndex];

		Vector3 flyToPosition = flyTargets[targetIndex].transform.position;
		// Keeping the bug's own z holds it at its depth while it flies.
		flyToPosition.z = transform.position.z;		
		// This compares against oldFlyTarget, which now holds the new target. For example, a bug
		// at x=2 heading to x=5 gives -3, so it is flipped 180 degrees about y.
		RotateBugToMoveDirection();
		FlyTo(flyToPosition);
	}
		
	private void FlyTo(Vector3 flyToPosition)
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", flyToPosition, "time", 6f, "easetype", "easeInOutQuad", "oncomplete", "ArrivedToTarget", "oncompletetarget", this.gameObject));
	}
		
	void ArrivedToTarget()
	{
		// After each 6-second eased flight the insect waits a whole number of seconds from
		// Mathf2.BetterRandomInt(1, 7), then flies again, repeating indefinitely.
		float timeUntilFlyToNextTarget = Mathf2.BetterRandomInt(1, 7);
		Invoke("FlyToRandomTarget", timeUntilFlyToNextTarget);		
	}

	void RotateBugToMoveDirection()
	{
		float direction = transform.position.x - oldFlyTarget.transform.position.x;
		if (direction <= 0f)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0f,180f,0f));  
		}
		else
		{
			transform.rotation = Quaternion.identity;
		}
	}
	
	void CheckType()
	{
		if (bugType.Equals(BugTypes.Insect)) step.DecreaseKilledInsect();
	}
}
