/*
 * Turns downward drags on this object into DoSweepAction messages. After a touch, each frame adds
 * the downward pointer movement to a running total. Each time the total passes 30% of the box
 * collider's height, a message is sent and the total restarts.
 */
using UnityEngine;

public class SweepCorn : MonoBehaviour {
	private Vector3 lastMousePos;
	private bool isTouched = false;
	public float touchOffset;
	private float sweptDistance = 0;
	private float sweepPercentage = 0.3f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonUp(0)){
			isTouched = false;
		}
		if (isTouched){
			// For example, a collider 2 units high needs more than 0.6 units of downward sweep per
			// message.
			float distanceNeeded = transform.GetComponent<BoxCollider>().size.y * sweepPercentage;
			AddSweptDistance();
			if(sweptDistance > distanceNeeded){
				transform.SendMessage("DoSweepAction");
				sweptDistance = 0;
			}
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		lastMousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition); 
		sweptDistance = 0;
		isTouched = true;
	}
	
	private void AddSweptDistance(){
		Vector3 currentMousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition); 
		Vector2 last2DPos = new Vector2(lastMousePos.x,lastMousePos.y);
		Vector2 current2DPos = new Vector2(currentMousePos.x,currentMousePos.y);		
		float dis = Vector2.Distance(last2DPos,current2DPos);
		// Frames that move up, or move no more than touchOffset, add nothing, but the stored
		// position still advances.
		if(last2DPos.y > current2DPos.y){ //Only count the distance on on the way down cut
			if(dis > touchOffset){
				sweptDistance += dis;
			}
		}
		lastMousePos = currentMousePos;
	}
}
