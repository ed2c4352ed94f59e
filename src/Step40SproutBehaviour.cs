/*
 * Grows one sprout in two animation stages while it is watered. PlayAnimation runs libAnimation
 * with a grow sound until LibFinished flags that stage done, then runs TomatoTreeAnimation, and
 * each call also enlarges the water sprite. PauseAnimation freezes the tree stage and fades the
 * sound out before pausing it. AllAnimationFinished stops further changes, sparkles, and raises a
 * count shared by all sprouts; the second finished sprout advances Game3Step4 and sends the jug
 * away.
 */
using UnityEngine;

public class Step40SproutBehaviour : MonoBehaviour {

	public ParticleEmitter waterEmitter;
	private Step40JugBehaviour jug;
	private Transform waterSprite;
	private AreaSparkle sparkle;
	private Transform littleTree;
	private Game3Step4 step;
	private bool isLibFinish;
	private bool allAnimationFinish;
	private static int wateringTreeCount;
	private AudioSource growSound;

	void Start (){
		wateringTreeCount = 0;
		littleTree = transform.Find("tree");
		waterSprite = transform.Find("water");
		step = FindObjectOfType(typeof(Game3Step4)) as Game3Step4;
		jug = FindObjectOfType(typeof(Step40JugBehaviour)) as Step40JugBehaviour;
		sparkle = transform.Find("AreaSparkle").GetComponent<AreaSparkle>();
		AnimationHelper.SetToPercentage(animation,0.0f);
		AnimationHelper.SetPlaySpeed(animation,0.0f);
		growSound = transform.Find("TreeGrowBigSound2").GetComponent<AudioSource>();
	}

	void Update (){
	
	}
	
	public void PlayAnimation (){
		if(allAnimationFinish){return;}
		if(waterEmitter.emit){
			if(!isLibFinish){
				AnimationHelper.SetPlaySpeed(animation,1.0f,"libAnimation");
				animation.Play("libAnimation");
				// Cancels a pending pause so a fade-out does not cut the sound; a sound still playing
				// is not started again.
				CancelInvoke("StopGrowSound");
				if(!growSound.isPlaying) growSound.Play();
				growSound.GetComponent<AudioVolumeControl>().FadeIn(0.25f);
			}
			else{
				AnimationHelper.SetPlaySpeed(animation,1.0f,"TomatoTreeAnimation");
				animation.Play("TomatoTreeAnimation");
			}
			PlayWaterSpriteAnimation();
		}
	}
	public void PauseAnimation (){
		if(allAnimationFinish){return;}
		// In the first stage, a pause leaves libAnimation running at full speed while water still
		// flows; only the tree stage is actually frozen.
		if(!isLibFinish){
			if(waterEmitter.emit){
				AnimationHelper.SetPlaySpeed(animation,1.0f,"libAnimation");
				animation.Play("libAnimation");
			}
		}
		else{
			AnimationHelper.SetPlaySpeed(animation,0.0f,"TomatoTreeAnimation");
			animation.Play("TomatoTreeAnimation");
		}
		growSound.GetComponent<AudioVolumeControl>().FadeOut(0.25f,false);
		Invoke("StopGrowSound",0.25f);
	}
	private void StopGrowSound (){
		growSound.Pause();
	}
	
	private void LibFinished (){
		isLibFinish = true;
	}
	
	private void AllAnimationFinished (){
		growSound.GetComponent<AudioVolumeControl>().FadeOut(0.25f,false);
		Invoke("StopGrowSound",0.25f);
		sparkle.Sparkle();
		allAnimationFinish = true;
		wateringTreeCount++;
		// The count is static and reset in each sprout's Start, so any two finishes end the step.
		if(wateringTreeCount >= 2){
			step.GoToNextStep();
			jug.TurnTheJug(false);
			jug.MoveOut();
		}
	}
	
	private void PlayWaterSpriteAnimation (){
		float tempScale = waterSprite.transform.localScale.x;
		// Grows by 1.3 per second of watering; for example, 0.5 with a 0.02 s frame becomes 0.526,
		// and the scale stops changing once the next step would reach 1.0.
		tempScale += Time.deltaTime*1.3f;
		Debug.Log(tempScale);
		if(tempScale < 1.0f){
			waterSprite.transform.localScale = new Vector3(tempScale, tempScale,tempScale);
		}
	}
}
