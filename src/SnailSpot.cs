/*
 * Each spot starts hidden on a random paused frame of its animated sprite. IsRenderHole toggles
 * the spot's renderer, and AppearSparkle plays the leaves animation with half a second of
 * sparkles.
 */
using UnityEngine;

public class SnailSpot : MonoBehaviour {
	private tk2dAnimatedSprite aniSprite;
	private ParticleEmitter sparkleEmitter;
	
	// Use this for initialization
	void Start () {
		aniSprite = GetComponent<tk2dAnimatedSprite>();
		sparkleEmitter = GetComponentInChildren<ParticleEmitter>();
		RandomFrame();
		IsRenderHole(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void RandomFrame() {
		aniSprite.Play();
		int frames = aniSprite.CurrentClip.frames.Length;
		// Draws a frame index from 0 to frames - 1, then pauses on that frame.
		aniSprite.SetFrame(Mathf2.BetterRandomInt(0, frames - 1));
		aniSprite.Pause();
	}
	
	public void IsRenderHole(bool visible) {
		renderer.enabled = visible;
	}
	
	public void AppearSparkle() {
		sparkleEmitter.emit = true;
		DisappearLeavesHole();
		Invoke("DisappearSparkle", 0.5f);
	}
	
	void DisappearSparkle() {
		sparkleEmitter.emit = false;
	}
	
	void DisappearLeavesHole() {
		animation.Play();
	}
}
