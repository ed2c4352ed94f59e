using UnityEngine;

/// <summary>
/// 
/// The animation has a runtime compiled events that calls the LittleWheatGrowUp function.
/// 
///</summary>



public class WheatColliderBehaviour : MonoBehaviour {
	// Use this for initialization
	AreaSparkle sparkle;
	void Start () {
		sparkle = GetComponentInChildren<AreaSparkle>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Turned off first so the collider cannot fire again; the animation starts 0.3 s after the
	/// sparkle.
	/// </summary>
	public void LittleWheatGrowUp() {
		collider.enabled = false;
		sparkle.Sparkle();
		Invoke("PlayAnimation",.3f);
	}
	void PlayAnimation() {
		
		animation.Play();
	}
}
