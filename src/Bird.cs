/*
 * Controls a bird through its Unity animation and a child tk2d animated sprite: starting plays the
 * animation from 0%, while rewinding switches the sprite to its "normal" clip and moves the
 * animation back to 0%.
 */
using UnityEngine;

public class Bird : MonoBehaviour {
	private tk2dAnimatedSprite birdSprite;

	// Use this for initialization
	void Start () {
		birdSprite = GetComponentInChildren<tk2dAnimatedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartBirdAnimation(){
		AnimationHelper.SetToPercentageAndPlay(animation, 0.0f);
	}
	
	public void RewindBirdAnimation(){
		PlayNormalSpriteAnimation();
		AnimationHelper.SetToPercentage(animation, 0.0f);
	}
	
	private void PlayBlinkSpriteAnimation(){
		birdSprite.Play("blink");
	}
	
	private void PlayFlySpriteAnimation(){
		birdSprite.Play("fly");
	}
	
	private void PlayNormalSpriteAnimation(){
		birdSprite.Play("normal");
	}
}
