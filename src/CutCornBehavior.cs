/*
 * Lets a corn be cut either by a tap or by a quick sweep. OnTouch records the pointer's world
 * position, and while the button stays down Update checks each frame's movement against
 * touchOffset. Either way the box collider is turned off and DropCorn is sent to the parent.
 */
using UnityEngine;

public class CutCornBehavior : MonoBehaviour {
	private enum TriggerMethod{
		Touching,
		Sweeping
	}
	private TriggerMethod triggerMethod;
	private Vector3 lastMousePos;
	private bool isTouched = false;
	public float touchOffset;
	private CornBehavior[] corns;

	// Use this for initialization
	void Start () {
		corns = FindObjectsOfType( typeof(CornBehavior) ) as CornBehavior[];
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			isTouched = false;
		}
		if (isTouched && triggerMethod == TriggerMethod.Sweeping){
			if(IsSweptQuickEnough()){
			// Turning the collider off stops further touches on this corn from sending DropCorn
			// again.
			GetComponent<BoxCollider>().enabled = false;
			transform.parent.SendMessage("DropCorn");
			}
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		if(triggerMethod == TriggerMethod.Touching){
			GetComponent<BoxCollider>().enabled = false;
			transform.parent.SendMessage("DropCorn");
		}
		lastMousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition); 
		isTouched = true;
	}
	
	private bool IsSweptQuickEnough(){
		bool isCutQuickly = false;
		Vector3 currentMousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition); 
		Vector2 last2DPos = new Vector2(lastMousePos.x,lastMousePos.y);
		Vector2 current2DPos = new Vector2(currentMousePos.x,currentMousePos.y);
		// Only world x and y are compared, frame to frame, so touchOffset acts as a minimum
		// movement per frame rather than a total distance.
		if(Vector2.Distance(last2DPos,current2DPos) > touchOffset){
			isCutQuickly = true;
		}
		// Storing this frame's position makes the next call compare against it.
		lastMousePos = currentMousePos;
		return isCutQuickly;
	}
}
