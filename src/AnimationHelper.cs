using UnityEngine;

/// <summary>
/// Legacy Animation controls the game needs. SetToPercentage and SetToTime, and their AndPlay
/// forms, work on the animation's default clip (anim.clip). Setting a time never fires the clip's
/// events; only playing past them does.
/// </summary>
public static class AnimationHelper {
	/// <summary>
	/// Sets the speed of every state. Speed 0 pauses a playing state but keeps it playing, so a later
	/// speed of 1 resumes it where it was; a negative speed plays backwards.
	/// </summary>
	public static void SetPlaySpeed(Animation anim, float speed) {
		foreach (AnimationState state in anim) {
			state.speed = speed;
		}
	}

	/// <summary>
	/// Sets the speed of the named clip's state only.
	/// </summary>
	public static void SetPlaySpeed(Animation anim, float speed, string clip) {
		anim[clip].speed = speed;
	}

	/// <summary>
	/// Shows the default clip at a share of its length (0 to 1) now, and leaves it stopped there with
	/// its speed unchanged: a later Play() starts from that point.
	/// </summary>
	public static void SetToPercentage(Animation anim, float percentage) {
		SetToTime(anim, percentage * GetClipState(anim).length);
	}

	/// <summary>
	/// Plays the default clip from a share of its length (0 to 1), at its current speed.
	/// </summary>
	public static void SetToPercentageAndPlay(Animation anim, float percentage) {
		SetToTimeAndPlay(anim, percentage * GetClipState(anim).length);
	}

	/// <summary>
	/// Shows the default clip at a time in seconds now, and leaves it stopped there, like
	/// SetToPercentage.
	/// </summary>
	public static void SetToTime(Animation anim, float time) {
		AnimationState state = GetClipState(anim);
		state.time = time;
		SampleStopped(anim, state);
	}

	/// <summary>
	/// Plays the default clip from a time in seconds, at its current speed.
	/// </summary>
	public static void SetToTimeAndPlay(Animation anim, float time) {
		AnimationState state = GetClipState(anim);
		// The time is set before Play, so Play goes on from there; a state played from 0 fires its
		// events at 0 as with a plain Play.
		state.time = time;
		anim.Play(state.name);
	}

	/// <summary>
	/// Shows the last pose: every playing state is put at its end with speed 0, so it stays there,
	/// still playing, and its end events do not fire. Callers Play the clip first; the default clip
	/// need not be the one playing.
	/// </summary>
	public static void SetToEnd(Animation anim) {
		foreach (AnimationState state in anim) {
			if (state.enabled) {
				state.speed = 0f;
				state.normalizedTime = 1f;
			}
		}
		anim.Sample();
	}

	private static AnimationState GetClipState(Animation anim) {
		return anim[anim.clip.name];
	}

	/// <summary>
	/// Applies the state's pose at its current time and leaves the state stopped: Sample only poses
	/// enabled states, so it is enabled for the sample alone.
	/// </summary>
	private static void SampleStopped(Animation anim, AnimationState state) {
		state.enabled = true;
		state.weight = 1f;
		anim.Sample();
		state.enabled = false;
	}
}
