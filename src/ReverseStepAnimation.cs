/*
 * Plays an animation backwards one segment at a time. Each PlayReverstedAnimationStep runs the
 * clip at speed -1 from the saved point. AnimationPlaceholder then freezes it and saves the new
 * point, which is where the next call starts.
 */
using UnityEngine;

public class ReverseStepAnimation : MonoBehaviour
{
	public string animationName;
	
	private bool stopAtPlaceholder = false;
	private int inStep = 1;

	private float currentTime = 0f;

	void Start()
	{
	}

	void Update()
	{
	}
	
	public void AnimationPlaceholder()
	{
		if (stopAtPlaceholder) {
			AnimationHelper.SetPlaySpeed(animation, 0f);
			currentTime = NormalizedTime();
		}
	}
	
	public void PlayReverstedAnimationStep()
	{
		stopAtPlaceholder = true;
		// A saved time of 0 is treated as the clip's end, so the first call plays backwards from
		// 100%.
		if (currentTime == 0f) currentTime = 1f;
		AnimationHelper.SetPlaySpeed(gameObject.animation, -1f);
		AnimationHelper.SetToPercentageAndPlay(gameObject.animation, currentTime);
		
	}
	
	private float NormalizedTime()
	{
		return animation[animationName].normalizedTime;
	}
}
