/*
 * Holds a corn that, when CornFall is called, swaps to its pecked sprite and drops under gravity.
 * It waits one second, then fades out over two seconds in Update and destroys itself.
 */
using UnityEngine;

public class SpecialCornBehavior : MonoBehaviour {
	public int specialCornId;
	private float fadeOutTime = 0;
	private float fadeOutInterval = 2f;
	private bool canFadeOut = false;
	private tk2dSprite intactCorn;
	private tk2dSprite peckedCorn;
	// Use this for initialization
	void Start () {
		intactCorn = transform.FindChild("CornSprite").GetComponent<tk2dSprite>();
		peckedCorn = transform.FindChild("PeckedSprite").GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(canFadeOut){
			fadeOutTime = fadeOutTime + Time.deltaTime;
			// Alpha falls linearly; at 0.5 s it is (2 - 0.5) / 2 = 0.75.
			float alpha = (fadeOutInterval - fadeOutTime)/fadeOutInterval;
			FadeOut(alpha);
			if(fadeOutTime > fadeOutInterval){
				canFadeOut = false;
				Destroy(gameObject);
			}
		}
	}

	public void CornFall(){
		intactCorn.renderer.enabled = false;
		peckedCorn.renderer.enabled = true;
		// Clearing isKinematic and enabling gravity hands the corn to physics, so this object
		// needs a Rigidbody.
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		float fadeOutWaitTime = 1f;
		Invoke("StartFadeOut", fadeOutWaitTime);
	}

	private void StartFadeOut(){
		canFadeOut = true;
	}

	private void FadeOut(float alpha){
		peckedCorn.color = new Color(1,1,1,alpha);
	}
}
