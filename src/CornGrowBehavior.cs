using UnityEngine;

public class CornGrowBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Tweens to unit scale over 4 seconds from whatever scale the object has now.
	/// </summary>
	public void CornGrowUp(){
		iTween.ScaleTo(gameObject, Vector3.one, 4);
	}

	private void RandomRotate(){
		float minAngle = -0.01f;
		float maxAngle = 0.01f;
		// The range is only ±0.01 degrees, so the tween adds at most a barely visible tilt.
		float cornRotateZ = Random.Range(minAngle,maxAngle);
		Vector3 randomRotate = new Vector3(0,0,cornRotateZ);
		iTween.RotateTo(gameObject,randomRotate,4);
	}
}
