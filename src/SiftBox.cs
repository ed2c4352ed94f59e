/*
 * Runs a sieve the player shakes. Drag events keep the box within 0.2 units of its start. While
 * dragging, each frame's mouse movement becomes a force that Shakable objects read through
 * GetForce. On release the force resets and the box springs back. PlacePieces scatters copies of
 * the chaff and grain templates over the placearea bounds. After 30 ChaffDropped calls, dragging
 * stops, the box sparkles and SiftStep ends two seconds later.
 */
using UnityEngine;

public class SiftBox : MonoBehaviour {
	private const float MaxForceStrength = 5f;
	private Vector3 origPosition;
	private Vector3 lastInput;
	private Vector3 force;
	private float dropZ = 0;
	private Vector3 lastNonZeroForce;
	private GameObject dropPoint;
	private bool dragging = false;
	private Vector3 lastPosition;
	private int chaffCount = 30;
	private int grainCount = 30;
	private AudioSource siftBoxSound;
	
	// Use this for initialization
	void Start () {
		lastInput = Input.mousePosition;
		dropPoint = transform.Find("dropdepth").gameObject;
		origPosition = transform.position;
		siftBoxSound = transform.Find("SiftBoxSound").GetComponent<AudioSource>();
		siftBoxSound.loop = true;
	}
	
	// Update is called once per frame
	void Update(){
		if(dragging){
			Vector3 tempForce = Input.mousePosition - lastInput;
			lastInput = Input.mousePosition; //record the last mouse position
			// The force grows with the square of mouse speed. A 100-pixel move becomes 100 * 100 /
			// 200 = 50; it is then capped at length 1 and scaled by 5. So any move of about 14
			// pixels or more gives the full force of 5.
			tempForce *= tempForce.magnitude/200.0f; //use 200 as the threshold
			if(tempForce.magnitude > 0f){
				// The magnitude is divided only when it is positive, which avoids dividing by zero
				// when the mouse did not move.
				float clampMagnitude = Mathf.Min(tempForce.magnitude, 1f) / tempForce.magnitude;
				tempForce *= clampMagnitude;
			}
			force = tempForce*MaxForceStrength;
		}else{
		}
	}
	
	public Vector3 GetForce(){
		return force;
	}
	
	public float GetDropZ(){ 
		return dropPoint.transform.position.z;
	}
	
	private void OnDrag(){
		Vector3 dragDelta = transform.position - lastPosition;
		float velocitySpeed = dragDelta.magnitude/Time.deltaTime;
		if(velocitySpeed > 0.7f){
			transform.position = lastPosition;
		}
		if(dragDelta.magnitude > 0){
			// Caps the offset from the drag-start position at 0.2 units and applies it to the
			// original position; an offset of 0.5 becomes 0.2 in the same direction.
			dragDelta *= Mathf.Min(0.2f, dragDelta.magnitude)/dragDelta.magnitude;
		}
		transform.position = origPosition + dragDelta;
	}
	
	private void OnDragStart(){
		lastPosition = transform.position;
		lastInput = Input.mousePosition;
		dragging = true;
		siftBoxSound.Play();
		// Stopping tweens cancels the return tween from a previous drag end, so it does not fight
		// the new drag.
		iTween.Stop(gameObject);
	}
	
	private void OnDragEnd(){
		dragging = false;
		force = Vector3.zero;
		siftBoxSound.Stop();
		iTweenParams backParam = new iTweenParams();
		backParam.time = 1f;
		backParam.position = origPosition;
		backParam.easeType = iTween.EaseType.easeOutElastic;
		// The elastic ease makes the box overshoot and settle back at origPosition over one
		// second.
		iTween.MoveTo(gameObject,backParam.ToHash());
	}
	
	public void PlacePieces(){
		
		Bounds placeArea = transform.Find("placearea").collider.bounds;
		
		GameObject chaffPrefab = transform.Find("chaffpiece").gameObject;
		GameObject grainPrefab = transform.Find("grainpiece").gameObject;
		
		for(int i = 0; i < chaffCount; i++){
			Vector3 position = Vector3.zero;
			position.x = Random.Range(placeArea.min.x, placeArea.max.x);
			position.y = Random.Range(placeArea.min.y, placeArea.max.y);
			
			GameObject chaff = Instantiate(chaffPrefab) as GameObject;
			// Each copy keeps its template's z, so only x and y are randomised.
			position.z = chaff.transform.position.z;
			chaff.transform.position = position;
		}
		
		for(int i = 0; i < grainCount; i++){
			Vector3 position = Vector3.zero;
			position.x = Random.Range(placeArea.min.x, placeArea.max.x);
			position.y = Random.Range(placeArea.min.y, placeArea.max.y);
			
			GameObject grain = Instantiate(grainPrefab) as GameObject;
			position.z = grain.transform.position.z;
			grain.transform.position = position;
		}
		
		// The templates are destroyed after copying, leaving only the scattered copies.
		Destroy(chaffPrefab);
		Destroy(grainPrefab);
	}
	
	public void ChaffDropped(){
		chaffCount--;
		
		// Completion waits for chaffCount calls; grain pieces are not counted.
		if(chaffCount <= 0){
			Drag drag = GetComponent<Drag>();
			drag.StopDragging();
			Destroy(drag);
			GetComponentInChildren<AreaSparkle>().Sparkle();
			Invoke("End",2f);
		}
	}

	private void End() {
		UnityObjectHelper.FindObjectByType<SiftStep>().End();
	}
}
