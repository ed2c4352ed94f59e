/*
 * Drives the fertilizer bag the player drags. While it is held near tilttarget, it tilts its
 * sprite and emits powder, and its sound plays while it is held. Fertilizer piles call increment
 * as they fill. At nine, it stops dragging, slides off the left of the screen with iTween and
 * reports completion to FertilizerStep.
 */
using UnityEngine;

public class FertilizerBag : MonoBehaviour 
{
	public PandaHand hand;
	public int completedcount;
	bool complete;
	FertilizerStep step;
	Quaternion angle;
	public bool tilt;
	ParticleEmitter powder;
	AudioSource sound;
	bool mousedown;
	bool withinzone;
	GameObject target;
	
	// Use this for initialization
	void Start ()
	{
		completedcount = 0;
		angle = transform.rotation;
		hand = GameObject.Find("step6/pandahand").GetComponent<PandaHand>();
		step = GameObject.Find("step6").GetComponent<FertilizerStep>();
		powder = GameObject.Find("powder").GetComponent<ParticleEmitter>();
		powder.emit = false;
		sound = transform.Find("sound").GetComponent<AudioSource>();
		target = GameObject.Find("tilttarget");
	}
	
	void Update () 
	{
		// The complete flag keeps ExitLeft to a single call once the count reaches 9.
		if (completedcount == 9 && !complete)
		{
			Debug.Log ("Done!");
			complete = true;
			ExitLeft();
		}
		float distancex = target.transform.position.x - transform.position.x;
		float distancey = target.transform.position.y - transform.position.y;
		if (mousedown && distancex < 0.4f && distancex > -0.4f && distancey < 0.3f && distancey > -0.3f)
		{
			angle.z = 1.2f;
			powder.emit = true;
		}
		else
		{
			angle.z = 0f;
			powder.emit = false;
		}
		transform.Find("sprite").rotation = angle;
	}
	
	public void increment()
	{
		completedcount ++;
	}
	
	public void ExitLeft()
	{
		GetComponent<Drag>().enabled = false;
		mousedown = false;
		sound.audio.Stop();
		tilt = false;
		Vector3 screenleft = Camera.main.ViewportToWorldPoint(Vector3.zero);
		collider.enabled = true;
		// The collider is switched on only while its bounds are read. The target moves a full
		// collider width past the left edge, so the bag finishes off screen.
		screenleft.x  -= (collider.bounds.extents.x * 2);
		collider.enabled = false;
		screenleft.y = transform.position.y;
		screenleft.z = transform.position.z; 
		iTween.MoveTo(gameObject, 
					  iTween.Hash("position", screenleft,
								  "time",1.5f,
								  "oncomplete","OnTweenOut", 
								  "oncompletetarget",gameObject));
		
		step.FertilizerSequenceComplete();
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		// The panda hand's Take runs on the first touch only. Clearing hand skips it on later
		// touches.
		if (hand != null)
		{
			hand.Take();
			hand = null;
		}
		mousedown = true;
		sound.audio.Play();
	}
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		mousedown = false;
		sound.audio.Pause();
	}
}
