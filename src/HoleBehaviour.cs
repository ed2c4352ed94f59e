/*
 * Drives one hole's visuals for the shovel. AppearHole and DisAppearHole show frame 1 or frame 0
 * of the animated sprite and hold it paused. AppearPile reveals the pile that Start hides, and
 * AppearEmitters bursts mud and a sparkle, then switches the mud off after half a second.
 */
using UnityEngine;

public class HoleBehaviour : MonoBehaviour {

	private Transform pile;
	private tk2dAnimatedSprite aniSprite;
	private ParticleEmitter mudEmitter;
	private AreaSparkle starEmitter;

	private Transform dumpTarget;
	void Start (){
		pile = transform.Find("pile");
		aniSprite = GetComponent<tk2dAnimatedSprite>();
		mudEmitter = transform.Find("Mud").GetComponent<ParticleEmitter>();
		starEmitter = transform.Find("AreaSparkle").GetComponent<AreaSparkle>();
		pile.renderer.enabled = false;
		dumpTarget = transform.Find("dumptarget");
	}

	void Update (){
	
	}

	public void AppearHole (){
		aniSprite.Play();
		aniSprite.SetFrame(1);
		aniSprite.Pause();
	}
	public void DisAppearHole (){
		aniSprite.Play();
		aniSprite.SetFrame(0);
		aniSprite.Pause();
	}
	public void AppearPile (){
		pile.renderer.enabled = true;
	}
	public void AppearEmitters (){
		mudEmitter.emit = true;
		starEmitter.Sparkle();
		Invoke("DisAppearEmitters",0.5f);
	}

	/// <summary>
	/// World position the shovel tweens to before it dumps its earth.
	/// </summary>
	public Vector3 GetDumpTargetPos (){
		return dumpTarget.position;
	}
	private void DisAppearEmitters (){
		mudEmitter.emit = false;
	}
	public void PlayPileAnimation (){
		this.animation.Play();
	}
}
