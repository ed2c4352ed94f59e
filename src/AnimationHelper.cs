using UnityEngine;

/// <summary>
/// Legacy Animation controls the game needs. Without a clip name they work on the animation's
/// default clip (anim.clip). Setting a time never fires the clip's events; only playing past them
/// does.
/// </summary>
public static class AnimationHelper {
	/// <summary>
	/// Sets the speed of every state. Speed 0 pauses a playing state but keeps it playing, so a later
	/// speed of 1 resumes it where it was; a negative speed plays backwards.
	/// </summary>
	public static void SetPlaySpeed(Animation anim, float speed) {
		if (anim == null) return;
		foreach (AnimationState state in anim) {
			state.speed = speed;
		}
	}

	/// <summary>
	/// Sets the speed of the named clip's state only.
	/// </summary>
	public static void SetPlaySpeed(Animation anim, float speed, string clip) {
		if (anim == null) return;
		AnimationState state = anim[clip];
		if (state != null) {
			state.speed = speed;
		}
	}

	/// <summary>
	/// Shows the default clip at a share of its length (0 to 1) now, and leaves it stopped there with
	/// its speed unchanged: a later Play() starts from that point.
	/// </summary>
	public static void SetToPercentage(Animation anim, float percentage) {
		AnimationState state = GetClipState(anim);
		if (state == null) return;
		state.normalizedTime = percentage;
		SampleStopped(anim, state);
	}

	/// <summary>
	/// Plays the default clip from a share of its length (0 to 1), at its current speed.
	/// </summary>
	public static void SetToPercentageAndPlay(Animation anim, float percentage) {
		AnimationState state = GetClipState(anim);
		if (state == null) return;
		// The time is set before Play, so Play goes on from there; a state played from 0 fires its
		// events at 0 as with a plain Play.
		state.normalizedTime = percentage;
		anim.Play(state.name);
	}

	/// <summary>
	/// Shows the default clip at a time in seconds now, and leaves it stopped there, like
	/// SetToPercentage.
	/// </summary>
	public static void SetToTime(Animation anim, float time) {
		AnimationState state = GetClipState(anim);
		if (state == null) return;
		state.time = time;
		SampleStopped(anim, state);
	}

	/// <summary>
	/// Plays the default clip from a time in seconds, at its current speed.
	/// </summary>
	public static void SetToTimeAndPlay(Animation anim, float time) {
		AnimationState state = GetClipState(anim);
		if (state == null) return;
		state.time = time;
		anim.Play(state.name);
	}

	/// <summary>
	/// Shows the last pose: every playing state is put at its end with speed 0, so it stays there,
	/// still playing, and its end events do not fire. Callers Play the clip first; the default clip
	/// need not be the one playing.
	/// </summary>
	public static void SetToEnd(Animation anim) {
		if (anim == null) return;
		bool anyPlaying = false;
		foreach (AnimationState state in anim) {
			if (state.enabled) {
				anyPlaying = true;
				state.speed = 0f;
				state.normalizedTime = 1f;
			}
		}
		if (anyPlaying) {
			anim.Sample();
		}
		else {
			// Nothing to hold: the default clip is shown at its end and left stopped, with its
			// speed kept so a later Play() runs it again.
			SetToPercentage(anim, 1f);
		}
	}

	/// <summary>
	/// The default clip's state, or null when there is no animation or no default clip.
	/// </summary>
	private static AnimationState GetClipState(Animation anim) {
		if (anim == null || anim.clip == null) return null;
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
