/*
 * Emits particles while this object is touched, starting after a 0.02 s delay. On release, it
 * stops them and returns the object to its starting x and y while keeping its current z.
 */
using UnityEngine;

public class Linesparks : MonoBehaviour {

	public bool enabled = false;
	
	Vector3 origPosition;
	
	void Start () {
		origPosition = transform.position;
		particleEmitter.emit = false;

	}
	
	void Update () {
	}

	void OnTouch (UnityInputDetectorTouch touch)
	{
		if (enabled) {
			
			Invoke ("Spark", 0.02f);
		}
	}
	
	void Spark () {
		particleEmitter.emit = true;
	}
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		CancelInvoke ("Spark");
		particleEmitter.emit = false;
		Vector3 temp = origPosition;
		temp.z = transform.position.z;
		transform.position = temp;
		
			
	}
}
