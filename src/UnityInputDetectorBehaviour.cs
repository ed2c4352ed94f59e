using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's touch input. A press goes to the first collider under the pointer, looked for through
/// the camera given to SetCamera and then the other enabled cameras, highest depth first; when that
/// collider's object has an enabled detector, the object and the detector's external listeners get
/// OnTouch, then OnTouchMove while the pointer is held and moving, and OnTouchRelease if the pointer
/// is still over it on release. Every enabled detector sends OnTouchReleaseAnywhere on each release.
/// </summary>
public class UnityInputDetectorBehaviour : MonoBehaviour {
	private static Camera inputCamera;
	
	// The input is read once a frame, by the first detector that updates in it.
	private static int processedFrame = -1;
	private static UnityInputDetectorBehaviour touched;
	private static Vector3 lastPointer;
	
	private List<GameObject> externalListeners = new List<GameObject>();
	
	public static void SetCamera(Camera camera){
		inputCamera = camera;
	}
	
	public void addExternalListener(GameObject listener){
		externalListeners.Add(listener);
	}
	
	public void removeExternalListener(GameObject listener){
		externalListeners.Remove(listener);
	}
	
	void Update(){
		if(processedFrame == Time.frameCount) return;
		processedFrame = Time.frameCount;
		ProcessInput();
	}
	
	private static void ProcessInput(){
		Vector3 pointer = Input.mousePosition;
		
		if(Input.GetMouseButtonDown(0)){
			// A new press replaces a touch whose release was never seen.
			touched = DetectorUnderPointer(pointer);
			lastPointer = pointer;
			if(touched != null) touched.Send("OnTouch");
		}
		
		if(Input.GetMouseButton(0) && pointer != lastPointer){
			lastPointer = pointer;
			if(IsLive(touched)) touched.Send("OnTouchMove");
		}
		
		if(Input.GetMouseButtonUp(0)){
			UnityInputDetectorBehaviour released = touched;
			touched = null;
			if(IsLive(released) && DetectorUnderPointer(pointer) == released){
				released.Send("OnTouchRelease");
			}
			foreach(UnityInputDetectorBehaviour detector in FindObjectsOfType(typeof(UnityInputDetectorBehaviour))){
				// Checked at each send, since a receiver may disable detectors.
				if(IsLive(detector)) detector.Send("OnTouchReleaseAnywhere");
			}
		}
	}
	
	private static bool IsLive(UnityInputDetectorBehaviour detector){
		return detector != null && detector.enabled;
	}
	
	/// <summary>
	/// The enabled detector on the first collider hit, or null when nothing is hit or the hit object
	/// has no enabled detector (the collider still blocks what lies behind it).
	/// </summary>
	private static UnityInputDetectorBehaviour DetectorUnderPointer(Vector3 pointer){
		foreach(Camera cam in CamerasInOrder()){
			Ray ray = cam.ScreenPointToRay(pointer);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity)){
				UnityInputDetectorBehaviour detector = hit.collider.GetComponent<UnityInputDetectorBehaviour>();
				return IsLive(detector) ? detector : null;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The set camera while it lives and is enabled (on an active object), then the other enabled
	/// cameras, highest depth first (equal depths keep their order).
	/// </summary>
	private static List<Camera> CamerasInOrder(){
		List<Camera> ordered = new List<Camera>();
		bool setCameraLive = false;
		foreach(Camera cam in Camera.allCameras){
			if(cam == inputCamera){
				setCameraLive = true;
				continue;
			}
			int i = 0;
			while(i < ordered.Count && ordered[i].depth >= cam.depth) i++;
			ordered.Insert(i, cam);
		}
		if(setCameraLive) ordered.Insert(0, inputCamera);
		return ordered;
	}
	
	private void Send(string message){
		UnityInputDetectorTouch touch = new UnityInputDetectorTouch();
		touch.source = this;
		touch.fingerId = 0;
		gameObject.SendMessage(message, touch, SendMessageOptions.DontRequireReceiver);
		// A copy, so listeners may add or remove listeners while they are called.
		List<GameObject> listeners = new List<GameObject>(externalListeners);
		foreach(GameObject listener in listeners){
			listener.SendMessage(message, touch, SendMessageOptions.DontRequireReceiver);
		}
	}
}
