using UnityEngine;

public class CornPoleBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void DoShake(){
		// Shakes around z by up to 0.5 degrees for one second.
		iTween.ShakeRotation(gameObject,iTween.Hash("z",0.5f,"time",1f));
	}
}
