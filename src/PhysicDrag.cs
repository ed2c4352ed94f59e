/*
 * Drags a rigidbody toward the pointer by setting its velocity each frame rather than moving the
 * transform, so collisions still apply. A touch starts the drag and a release anywhere stops it.
 * OnDragStart and OnDrag go to each listener and to this object, with this component as the
 * argument.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class PhysicDrag : MonoBehaviour
{	
	public bool useOffset = true;
	public float maxPower = 3;
	
	private bool dragging = false;
	private Vector3 offset;
	private List<GameObject> listeners;
	
	void Awake()
	{
		listeners = new List<GameObject>();
	}
	
	void Start()
	{

	}

	void Update()
	{	
		if (dragging) {
			Vector3 worldpos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			worldpos.z = 0;		
			
			// get position of item in world coordinates
			Vector3 itemPos = collider.bounds.center;
			itemPos.z = 0;			
			// make a vector from item to mouse
			Vector3 force = worldpos - itemPos;
			// divide by Time.deltaTime to make force not affected by frame rate
			force *= 1 / Time.deltaTime;
			
			// clamp to max power
			float currentPower = force.magnitude;
			force.Normalize();
			force *= Mathf.Min(currentPower, maxPower);
			
			// apply velocity based on power
			rigidbody.velocity = force;
			
			Dispatch("OnDrag");
		}
	}
	
	void OnEnable()
	{
		dragging = false;
	}

	void OnTouch (UnityInputDetectorTouch touch)
	{				
		if (enabled) {
			StartDragging();
		}
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch)
	{
		// A release clears dragging without sending OnDragEnd. Only StopDragging sends that
		// message.
		dragging = false;
	}
	
	public void StartDragging()
	{
		Vector3 worldpos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		worldpos.z = transform.position.z;
		
		offset = transform.position - worldpos;
		dragging = true;
		
		Dispatch("OnDragStart");
	}
	
	public void StopDragging()
	{
		if (dragging) {
			dragging = false;
			Dispatch("OnDragEnd");
		}
	}
	
	public void AddEventListener(GameObject go)
	{
		listeners.Add(go);
	}
	
	public void RemoveEventListener(GameObject go)
	{
		listeners.Remove(go);
	}
	
	private void Dispatch(string message)
	{
		GameObject listener;
		for (int i=listeners.Count-1; i>=0; i--) {
			listener = listeners[i];
			
			if (listener) {
				listener.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
			}
			else {
				listeners.RemoveAt(i);
			}
		}
		
		gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
	}
}
