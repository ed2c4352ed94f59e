/*
 * Drifts a cloud along its local x axis at speed units per second. Start gives it a random height
 * between the two entry points, and each time it reaches exitPoint's x it jumps back to
 * topInPoint's x at a new random height, keeping its own z.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	public Transform topInPoint, bottomInPoint, exitPoint;
	public float speed = 1.0f;
	
	// Use this for initialization
	void Start () {
		Vector3 myPos;
		myPos = new Vector3();
		myPos.x = transform.position.x;
		myPos.y = Random.Range(topInPoint.position.y, bottomInPoint.position.y);
		myPos.z = transform.position.z;
		transform.position = myPos;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(speed * Time.deltaTime, 0, 0);
		if(transform.position.x >= exitPoint.position.x){
			Vector3 myPos;
			myPos  = new Vector3();
			myPos.x = topInPoint.position.x;
			myPos.y = Random.Range(topInPoint.position.y, bottomInPoint.position.y);
			myPos.z = transform.position.z;
			transform.position = myPos;
		}
	}
}
