/*
 * Makes an object follow the pointer while it is touched. A touch starts the drag and records the
 * offset from pointer to object. Update then moves the object in x and y each frame, and a release
 * anywhere stops it. OnDragStart, OnDrag and OnDragEnd go to each registered listener and to this
 * object, with this component as the argument.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class Drag : MonoBehaviour
{	
	public bool useOffset = true;
	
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
			
			Vector3 pos = transform.position;
			pos.x = worldpos.x;
			pos.y = worldpos.y;
			
			if (useOffset) {
				pos += offset;
			}
				
			transform.position = pos;
			Dispatch("OnDrag");
		}
	}
	
	void OnEnable()
	{
		StopDragging();
	}

	void OnTouch (UnityInputDetectorTouch touch)
	{				
		if (enabled) {
			StartDragging();
		}
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch)
	{
		StopDragging();
	}
	
	public void StartDragging()
	{
		Vector3 worldpos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// The pointer's z is set to the object's z, so the offset's z is zero and adding it in
		// Update changes only x and y.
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
		// There is no duplicate check, so a GameObject added twice gets each message twice.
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
