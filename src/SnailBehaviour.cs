/*
 * Animates a snail that may be removed at start, faces a random way and, if canMove, crawls back
 * and forth with iTween. Touching it stops the tweens, brings it forward in z, shows the scared
 * sprite and makes its rigidbody non-kinematic; while held, FixedUpdate sets its velocity toward
 * the pointer. Releasing drops it, and once it falls fallDepth below the glass it is put back at
 * its start with a fade. After SnailIntoGlass, the rigidbody is removed as soon as it comes to
 * rest.
 */
using UnityEngine;

public class SnailBehaviour : MonoBehaviour
{
	tk2dAnimatedSprite aniSprite;
	Transform myTrans;
	Transform scaredTrans;
	/// <summary>
	/// How far below the glass's y a dropped snail must fall before it counts as missed and is
	/// reset.
	/// </summary>
	float fallDepth = 2f;
	bool isFront;
	bool isFalled;
	bool isDragging;
	bool isInGlass;
	GlassBehaviour glass;
	Vector3 oldPosition;
	float dragForce;
	public bool canMove;
	/// <summary>
	/// Upper limit on the drag speed, in units per second.
	/// </summary>
	float maxPower = 3f;
	Game3Step5 step5;

	AudioSource dragSource, fallSource;

	// Use this for initialization
	void Start ()
	{
		myTrans = transform;
		// Taken once, before any crawling; FadeBackToOldPos puts the snail back here.
		oldPosition = myTrans.position;
		scaredTrans = myTrans.Find ("Scared");
		aniSprite = GetComponentInChildren<tk2dAnimatedSprite> ();
		dragSource = myTrans.Find ("DragSnail").GetComponent<AudioSource>();
		fallSource = myTrans.Find ("SnailFall").GetComponent<AudioSource>();
		step5 = GameObject.FindObjectOfType (typeof(Game3Step5)) as Game3Step5;
		glass = GameObject.FindObjectOfType (typeof(GlassBehaviour)) as GlassBehaviour;

		dragSource.loop = true;

		// Runs after the glass lookup, because a kept snail registers with it; Destroy takes
		// effect after the current frame, so the rest of Start still runs.
		RandomVisibility ();
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

		scaredTrans.renderer.enabled = false;
		RandomMyScale ();


		if (canMove) {
			aniSprite.Play();
			MoveToLeft ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isFalled){
			if(glass.transform.position.y - myTrans.position.y >= fallDepth){
				FadeBackToOldPos();
			}
		}
	}

	void OnTouch (UnityInputDetectorTouch touch)
	{
		// Stops every tween on this object, including the delayed return crawl, so none of them
		// fights the drag.
		iTween.Stop (gameObject);
		Touched ();
		// A snail that is already falling cannot be picked up again until FadeBackToOldPos clears
		// isFalled.
		if (!isFalled) {
			Scared();
			rigidbody.isKinematic = false;
			isDragging = true;
			dragSource.Play();
		}
	}

	// 在每次FixedUpdate的时候施加力
	void FixedUpdate(){
		if(isDragging){
			var pointerPosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			pointerPosition.z = 0f;

			var center = collider.bounds.center;
			center.z = 0f;

			var dir = pointerPosition - center;
			// Dividing the offset by the step time gives the speed that would reach the pointer in
			// one physics step; example: 0.1 units away with a step of 0.02 gives 5, clipped to
			// maxPower 3.
			dir *= 1.0f/Time.deltaTime;

			var speed = dir.magnitude;

			dir.Normalize();
			dir *= Mathf.Min(speed, maxPower);
			rigidbody.velocity = dir;
		}

		if (isInGlass) {
			// An exact zero test, so the rigidbody is removed only once physics has fully stopped
			// the snail inside the glass.
			if(rigidbody.velocity == Vector3.zero){
				Destroy(rigidbody);
				isInGlass = false;
			}
		}
	}

	void Touched (){
		Vector3 pos = myTrans.position;
		pos.z = -1f;
		myTrans.position = pos;
	}

	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch){
		if (isDragging) {
			isDragging = false;
			Fall ();
		}
	}

	void Fall () {
		isFalled = true;
		if(dragSource.isPlaying)
			dragSource.Stop();
		fallSource.Play();
		// Unlocks z rotation so the snail can tumble as it falls, while x and y stay locked.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	}
	
	public bool IsFalling ()
	{
		return isFalled;
	}

	/// <summary>
	/// OpenEyes and CloseEyes each schedule the other, so once started they alternate: frame 0 held
	/// for 0.5 to 3 seconds, frame 1 for 0.5 seconds.
	/// </summary>
	void OpenEyes ()
	{
		if (aniSprite) {
			aniSprite.Play ();
			aniSprite.SetFrame (0);
			aniSprite.Pause ();
			float openTime = UnityEngine.Random.Range (0.5f, 3f);

			Invoke ("CloseEyes", openTime);
		}
	}

	void CloseEyes ()
	{
		if (aniSprite) {
			aniSprite.Play ();
			aniSprite.SetFrame (1);
			aniSprite.Pause ();

			Invoke ("OpenEyes", 0.5f);
		}
	}
	
	void RandomMyScale ()
	{
		// BetterRandomInt includes both bounds, so this gives 1 or 2.
		int facing = Mathf2.BetterRandomInt (1, 2);
		if (facing == 1) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
			isFront = true;
		} else {
			transform.localScale = new Vector3 (-1f, 1f, 1f);
			isFront = false;
		}
	}

	void RandomVisibility ()
	{
		float roll = Mathf2.BetterRandomInt (0, 100);
		// Rolls 0 to 29 of the 101 values from 0 to 100 remove the snail.
		bool isVisible = roll >= 30;
		if (!isVisible) {
			Destroy (gameObject);
			return;
		}

		glass.RegisterSnailPiece(this);
	}

	public void MoveToLeft ()
	{
		// Flips facing first, then takes the offset sign from the new facing: front crawls 0.05 to
		// 0.2 toward +x, back the same distance toward -x.
		ChangeFront ();
		float minx, maxx;
		if (isFront) {
			minx = 0.05f;
			maxx = 0.2f;
		} else {
			minx = -0.05f;		
			maxx = -0.2f;
		}
		float crawlOffset = UnityEngine.Random.Range (minx, maxx);
		float minTime = 4f, maxTime = 7f;
		float time = UnityEngine.Random.Range(minTime, maxTime);
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.position.x,
		                                       "to", transform.position.x + crawlOffset,
		                                       "time", time,
		                                       "easetype", iTween.EaseType.easeInOutSine,
		                                       "onupdate", "SetX",
		                                       "onupdatetarget",gameObject,
		                                       "oncomplete", "ChangeFront",
		                                       "oncompletetarget",gameObject));

		// Delayed by the first tween's length, so it starts when that one ends, after ChangeFront
		// has flipped the snail; it returns to the start x and then calls MoveToLeft, so the crawl
		// repeats until iTween.Stop.
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.position.x + crawlOffset,
		                                       "to", transform.position.x,
		                                       "time", time,
		                                       "easetype", iTween.EaseType.easeInOutSine,
		                                       "onupdate", "SetX",
		                                       "onupdatetarget",gameObject,
		                                       "delay", time,
		                                       "oncomplete", "MoveToLeft",
		                                       "oncompletetarget",gameObject));
	}
	
	void SetX (float val)
	{
		Vector3 pos = transform.position;
		pos.x = val;
		transform.position = pos;
	}

	void ChangeFront ()
	{
		if (isFront) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
			isFront = false;
		} else {
			transform.localScale = new Vector3 (-1f, 1f, 1f);
			isFront = true;
		}
	}

	public void Scared ()
	{
		aniSprite.Stop ();
		aniSprite.renderer.enabled = false;
		scaredTrans.renderer.enabled = true;
	}

	public bool IsBeingDragged(){
		return isDragging;
	}

	public void PlayFadeAnimation(){
		animation.Play ("SnailFadeAnimation");
		Debug.Log("PlayFadeAnimation");
	}

	public void SnailIntoGlass(){
		isInGlass = true;
	}

	/// <summary>
	/// Undoes what OnTouch and Fall set, so the snail can be picked up again: kinematic, upright
	/// with all rotation frozen, back at oldPosition, sprite shown at frame 0 with alpha 0, scared
	/// picture hidden.
	/// </summary>
	void FadeBackToOldPos(){
		isFalled = false;
		rigidbody.isKinematic = true;
		aniSprite.GetComponent<tk2dAnimatedSprite> ().color = new Color (1f, 1f, 1f, 0f);
		aniSprite.SetFrame (0);
		aniSprite.renderer.enabled = true;
		scaredTrans.renderer.enabled = false;
		myTrans.position = oldPosition;
		myTrans.localEulerAngles = Vector3.zero;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		animation.Play ("SnailFadeAnimation");
		if (canMove) {
			aniSprite.Play ();
			MoveToLeft ();
		}
	}
}
