/*
 * Turns an object about z as the pointer circles it. While dragging, each frame adds the signed
 * angle the pointer swept around the object's viewport position, clamped to minAngle..maxAngle.
 * When not dragging and rollOnIdle is set, the angle moves toward idleRollToAngle at rollBackSpeed
 * degrees per second.
 */
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class DragRotate : MonoBehaviour
{
	public float minAngle = 0;
	public float maxAngle = 90f;
	
	public bool rollOnIdle = true;
	public float rollBackSpeed = 3;
	public float idleRollToAngle = 0;
	
	private float currentAngle;
	private bool dragging;
	private Vector3 lastDragViewportPoint;
	
	void Start()
	{
		
	}

	public float GetPercentageRotated()
	{
		// Gives 0 at minAngle and 1 at maxAngle. With the defaults 0 and 90, an angle of 45 gives
		// 0.5.
		return (currentAngle - minAngle) / (maxAngle - minAngle);
	}
	
	void Update()
	{
		if (dragging) {
			// convert to viewport coordinates on unit circle
			Vector3 current = Camera.mainCamera.WorldToViewportPoint(transform.position);
			current.z = 0f;
			Vector3 prevPointVector = lastDragViewportPoint - current;
			
			// mouse point
			Vector3 mouse = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);
			lastDragViewportPoint = mouse;
			Vector3 currPointVector = mouse - current;
			
			// normalize to unit circle
			prevPointVector.Normalize();
			currPointVector.Normalize();
			
			// get angle	
			float angle = Vector3.Angle(prevPointVector, currPointVector);
			// Vector3.Angle is never negative, so the sign of the cross product's z tells the
			// turning direction: positive is counter-clockwise.
			bool left = Vector3.Cross(prevPointVector, currPointVector).z > 0;
			
			angle = left ? angle : -angle;
			
			// can't rotate beyond limits
			currentAngle += angle;
			currentAngle = Mathf.Min(currentAngle, maxAngle);
			currentAngle = Mathf.Max(currentAngle, minAngle);
			
			// update rotation
			transform.rotation = Quaternion.Euler(0, 0, currentAngle);
		}
		else if (rollOnIdle) {
			currentAngle = Mathf.MoveTowards(currentAngle, idleRollToAngle, Time.deltaTime * rollBackSpeed);
			transform.rotation = Quaternion.Euler(0, 0, currentAngle);
		}
	}
	
	void OnTouch (UnityInputDetectorTouch touch)
	{
		// Starts from the rotation the object has now, which may have rolled back since the last
		// drag.
		currentAngle = transform.rotation.eulerAngles.z;
		lastDragViewportPoint = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);
		dragging = true;
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch)
	{
		dragging = false;
	}
}
