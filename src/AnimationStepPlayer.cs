/*
 * Plays the named animation clip in segments that end at placeholders. Each PlayToNextPlaceholder
 * call queues one segment. When stopAtPlaceholder is set, each AnimationPlaceholder call uses up
 * one queued segment. When none remain, the clip freezes and the stop point is saved, so the next
 * call resumes from there.
 */
using UnityEngine;

public class AnimationStepPlayer : MonoBehaviour
{
	public string animationName;
	
	public bool stopAtPlaceholder = false;

	private int currentStep = 1;

	private float currentTime = 0f;
	
	private int callsQueue = 0;

	void Start()
	{
	}

	void Update()
	{
	}
	
	public void AnimationPlaceholder()
	{
		if (stopAtPlaceholder) {
			callsQueue--;
			// Speed drops to zero only when the last queued call is used up. For example, two
			// quick PlayToNextPlaceholder calls play past the first placeholder and stop at the
			// second.
			if (callsQueue == 0) {
				animation[animationName].speed = 0f;
			}
			currentTime = NormalizedTime();
			currentStep++;
		}
	}
	
	public void PlayToNextPlaceholder()
	{
		stopAtPlaceholder = true;
		animation[animationName].speed = 1f;
		// The clip is moved back to the saved stop point only when nothing is queued. A call made
		// while a segment is still playing extends it rather than restarting it.
		if (callsQueue == 0) animation[animationName].normalizedTime = currentTime;
		animation.Play();
		callsQueue++;
	}
	
	public void SetTime (float time)
	{
		animation[animationName].time = time;
		currentTime = animation[animationName].normalizedTime;
	}
	
	private float NormalizedTime()
	{
		return animation[animationName].normalizedTime;
	}
}
