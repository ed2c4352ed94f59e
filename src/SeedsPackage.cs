/*
 * Moves a seed package to named placeholders and plays its default animation when the scene's
 * Timer runs out. RestartTimer restarts a 3 s countdown, and OnTimerTimout plays the animation and
 * restarts the countdown, so it repeats every 3 s while the package is left alone. A touch stops
 * the animation, tilts the package 8 degrees and stops the timer, and releasing anywhere starts it
 * again.
 */
using UnityEngine;

public class SeedsPackage : MonoBehaviour
{
	const float AutoRotateDelay = 3f;
	
	Timer timer;
	
	void Start()
	{
		timer = FindObjectOfType(typeof(Timer)) as Timer;
	}

	void Update()
	{
		
	}
	
	public void MoveToPlaceholder(string placeholdername, float time)
	{
		Vector3 placeholderPosition = GameObject.Find(placeholdername).transform.position;
		// The placeholder is found by name in the scene, and its world position at call time is
		// the target of a tween lasting time seconds.
		iTween.MoveTo(gameObject, iTween.Hash("position", placeholderPosition, "time", time));
	}
	
	public void PlayDropSeedsAnimation()
	{
		Debug.Log("Play seeds dropping animation");
		animation.Play("seedsdropping");
	}
	
	public void DetachChildrens()
	{
		transform.DetachChildren();
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		animation.Stop();
		
		Vector3 current = transform.rotation.eulerAngles;
		// Each touch adds 8 degrees about z, for example 10 becomes 18.
		current.z += 8f;
		transform.rotation = Quaternion.Euler(current);
		
		timer.StopTimer();
	}
	
	void OnTouchReleaseAnywhere()
	{
		RestartTimer();
	}
	
	public void OnTimerTimout()
	{
		Debug.Log("timer timeouted");
		animation.Play();
		
		RestartTimer();
	}
	
	public void RestartTimer()
	{
		timer.StopTimer();
		timer.StartTimer(AutoRotateDelay);
	}
}
