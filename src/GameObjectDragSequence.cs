/*
 * Checks that the pointer passes through a list of objects in order. StartChecking copies
 * sequence, and Update waits for the pointer to reach the first object. After that it advances
 * when the pointer is within maxDistance of both the current and the next object, and fails when
 * it is near neither. Near just one, it waits. Distances are in viewport units and ignore depth.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectDragSequence : MonoBehaviour
{
	public float maxDistance = 0.1f;
	public List<GameObject> sequence;
	
	private bool waitingForFirstEntry = true;
	private bool checking;
	private List<GameObject> checkList;
	private bool failed = false;
	private bool completed = false;
	
	public void StartChecking()
	{
		completed = false;
		failed = false;
		waitingForFirstEntry = true;
		checking = true;
		checkList = new List<GameObject>(sequence);
	}
	
	public bool IsSequenceStarted()
	{
		return checking;
	}
	
	public bool IsSequenceFailed()
	{
		return failed;
	}
	
	public bool IsSequenceCompleted()
	{
		return completed;
	}
	
	public void StopChecking()
	{
		checking = false;
	}
	
	public GameObject GetCurrentGameObject()
	{
		return checkList[0];
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
		if (failed || !checking || completed) return;
		
		bool currentInRange = CheckInRange(checkList[0]);
		
		if (waitingForFirstEntry) {
			// if waiting on first entry, wait until current is in range to proceed
			if (currentInRange) {
				waitingForFirstEntry = false;
			}
		}
		else {
			bool nextInRange = CheckInRange(checkList[1]);
			if (currentInRange && nextInRange) {
				// move to next
				checkList.RemoveAt(0);
			}
			else if (!currentInRange && !nextInRange) {
				// fail
				failed = true;
			}
		}
		
		// last one!
		if (checkList.Count == 1) {
			// Completion is flagged when one entry is left. A one-item sequence is therefore
			// completed on the first checked frame, wherever the pointer is.
			completed = true;
		}
	}
	
	private bool CheckInRange(GameObject go)
	{
		Vector3 mouse = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);
		Vector3 target = Camera.mainCamera.WorldToViewportPoint(go.transform.position);
		mouse.z = 0;
		target.z = 0;
		
		float dist = Vector3.Distance(mouse, target);
		return (dist < maxDistance);
	}
}
