/*
 * A rain cloud the player can drag. A touch starts dragging, and the first touch also darkens the
 * cloud: it adds to the manager's count, hovers right, fades and notifies CloudsStep. While
 * dragging, Update steers the rigidbody toward the pointer at a capped speed, and releasing
 * anywhere stops it. GoToField tweens the cloud to its recorded field position. MoveAway sends it
 * 2.5 units outward and stops the rain after 2 s.
 */
using System;
using UnityEngine;

public class clouds : MonoBehaviour
{
	public enum EyeType
	{
		EyeType1,
		EyeType2
	}
	
	public enum MouthType
	{
		MouthType1,
		MouthType2
	}
	
	/// <summary>
	/// These are the sprite names MakeFaceHappy switches the eyes and mouth to.
	/// </summary>
	const string Eye1Happy = "dark cloud-eye-2";
	const string Mouth1Happy = "dark cloud-mouth-2";
	
	bool dragging;
	const float maxPower = 0.9f; //assumes 0.9m max distance from point to center
	
	
	private float comeInTime = 2f;
	private Vector3 onFieldPosition = new Vector3();
	
	public Transform startPosition;
	
	private bool isDark = false;
	
	private bool isOnField = false;
	private bool isMovingAway = false;
	
	private CloudsStep step;
	private ParticleEmitter watering;
	private CloudManagerBehavior cloudManager;
	
	
	void Start()
	{
		cloudManager = FindObjectOfType(typeof(CloudManagerBehavior)) as CloudManagerBehavior;
		
		step = FindObjectOfType(typeof(CloudsStep)) as CloudsStep;
		
		watering = GetComponentInChildren<ParticleEmitter>();
		rigidbody.velocity = Vector3.zero;
		watering.emit = false;
		
	}
	
	void Update()
	{
		if (this.dragging) {
			DragMove();
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		// Once the cloud is leaving, touches are ignored.
		if (isMovingAway) return;
		this.dragging = true;
		
		// Darkening happens once per cloud, so CloudsStep receives exactly one call per cloud.
		if(!isDark)
		{
			Debug.Log("-- OnTouch() -- make cloud dark");
			cloudManager.AddDarkCloudCount();
			MakeCloudDark();
		}
	}
	
	private void OnTouchReleaseAnywhere() {
		this.dragging = false;
		// Velocity is zeroed so the cloud stops as soon as the pointer is released.
		this.rigidbody.velocity = Vector3.zero;
	}
	
	
	
	private void MakeCloudDark()
	{
		isDark = true;
		transform.GetComponent<HoverMovement>().HoveringRight();
		animation.Play("cloudfadeout");
		step.CloudBecameDark();
	}
	
	
	
	public void CloudBecameDark()
	{
		StartRaining();
		MakeFaceHappy();
	}
	
	void OnTriggerEnter(Collider trig)
	{
	}
	
	
	private void DragMove()
	{
			Vector3 dragPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			dragPoint.z = 0;
			
			Vector3 pos = transform.position;
			pos.z = 0;
			
			Vector3 disp = dragPoint - pos;
			
			//assuming arrival after current frame, set speed to arrive this frame
			disp *= 1/Time.deltaTime;
			float dispMag = disp.magnitude;
			
			//limit speed
			disp.Normalize();
			disp *= Mathf.Min(dispMag, maxPower);
			
			this.rigidbody.velocity = disp;
			
	}
	
	public void GoToField()
	{
		// A cloud being dragged is left alone, so the tween doesn't fight the drag velocity.
		if (dragging) return;
		this.rigidbody.velocity = Vector3.zero;
		
		object[] hash = new object[] {"position", onFieldPosition, 
			"time", comeInTime,
			"oncomplete", "OnTheField",
			"easetype", "easeOutSine"};
		
		iTween.MoveTo(gameObject, iTween.Hash(hash));
	}
	
	public void MoveAway()
	{
		transform.GetComponent<HoverMovement>().DisableHover();
		
		Vector3 amountMove = Vector3.zero;
		dragging = false;
		// Clouds at or right of their parent's origin leave to the right; the rest leave to the
		// left.
		if(transform.localPosition.x >= 0)
		{
			amountMove.x = 2.5f;
		}
		else
		{
			amountMove.x = -2.5f;
		}
		
		object[] hash = new object[] {"amount", amountMove, "time", 3f, "easetype", "easeInQuad"};
		iTween.MoveBy(gameObject, iTween.Hash(hash));
		
		isMovingAway = true;
		// The rain stops 2 s into the 3 s exit tween.
		Invoke("StopRaining", 2f);
	}
	
	void OnTheField()
	{
		Debug.Log("Over the field now");
		isOnField = true;
		this.rigidbody.velocity = Vector3.zero;
	}
	
	private void MakeFaceHappy()
	{
		tk2dSprite eyes = transform.Find("eyes").GetComponent<tk2dSprite>();
		tk2dSprite mouth = transform.Find("mouth").GetComponent<tk2dSprite>();
		eyes.spriteId = eyes.collection.GetSpriteIdByName(Eye1Happy);
		mouth.spriteId = mouth.collection.GetSpriteIdByName(Mouth1Happy);
	}
	
	public void SetOnFieldPosition(Vector3 pos)
	{
		onFieldPosition = pos;
	}
	
	private void StartRaining()
	{
		watering.emit = true;
	}
	
	private void StopRaining()
	{
		watering.emit = false;
	}
}
