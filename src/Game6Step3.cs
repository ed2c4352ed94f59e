using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Grows wheat, sets the animation to the last frame.
/// </summary>
public class Game6Step3 : MonoBehaviour {
	// Use this for initialization
	List<AnimationStepPlayer> players;

	/// <summary>
	/// Wheats are frozen fully grown: jumped to 1.5 s, then play speed 0 keeps them there.
	/// </summary>
	void Start () {
		AnimationStepPlayer[] pArray = transform.Find("Wheats").GetComponentsInChildren<AnimationStepPlayer>();
		players = new List<AnimationStepPlayer>(pArray);
		foreach(AnimationStepPlayer asp in players) {
			AnimationHelper.SetToTimeAndPlay(asp.animation,1.5f);
			AnimationHelper.SetPlaySpeed(asp.animation, 0f);
		    // The step player's own time is kept in step with the animation at 1.5 s.
		    asp.SetTime(1.5f);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
