/*
 * Swaps an unripe corn sprite for a ripe one in two timed phases. Once UnripeCornFadeout is
 * called, Update fades the unripe sprite out over half a second. It then starts a one-second
 * scale-from tween and fades the ripe sprite in over one second.
 */
using UnityEngine;

public class CornChaseravenBehavior : MonoBehaviour {
	private tk2dSprite unripeCorn;
	private tk2dSprite ripeCorn;
	private bool canUnripeCornFadeout = false;
	private bool canRipeCornFadein = false;
	/// <summary>
	/// Both fades share this timer, and it is reset to zero between them so the fade-in starts from
	/// alpha zero.
	/// </summary>
	private float fadeTime = 0f;
	private float fadeOutInterval = 0.5f;
	private float fadeInInterval = 1f;

	// Use this for initialization
	void Start () {
		unripeCorn = transform.FindChild("CornSprite").GetComponent<tk2dSprite>();
		ripeCorn = transform.FindChild("GrownCornSprite").GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(canUnripeCornFadeout){
			FadeoutAction();
		}
		if(canRipeCornFadein){
			FadeinAction();
		}
	}

	public void UnripeCornFadeout(){
		canUnripeCornFadeout = true;
	}

	private void FadeoutAction(){
		fadeTime = fadeTime + Time.deltaTime;
		// Alpha falls linearly from 1; at 0.25 s it is (0.5 - 0.25) / 0.5 = 0.5, and on the last
		// frame it can go below zero before the switch below.
		float alpha = (fadeOutInterval - fadeTime)/fadeOutInterval;
		unripeCorn.color = new Color(1,1,1,alpha);
		if(fadeTime > fadeOutInterval){
			canUnripeCornFadeout = false;
			canRipeCornFadein = true;
			fadeTime = 0;
			GrowUp();
		 }
	}

	private void GrowUp(){
		Vector3 shrinkScale = new Vector3(1f,0.8f,1f);
		// Animates from a 0.8 vertical squash back to the current scale over one second.
		iTween.ScaleFrom(gameObject, shrinkScale, 1);
	}
	private void FadeinAction(){
		ripeCorn.renderer.enabled = true;
		fadeTime = fadeTime + Time.deltaTime;
		float alpha = fadeTime/fadeInInterval;
		ripeCorn.color = new Color(1,1,1,alpha);
		if(fadeTime > fadeInInterval){
			canRipeCornFadein = false;
		}
	}
}
