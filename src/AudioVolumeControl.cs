using UnityEngine;

/// <summary>
/// Sits on the AudioSource's object and sets the source's volume every frame to its relative
/// volume times the global sound or music volume, so the parents' settings reach every sound.
/// FadeIn and FadeOut move the relative volume.
/// </summary>
public class AudioVolumeControl : MonoBehaviour {
	/// <summary>
	/// Music follows the music volume, everything else the sound volume.
	/// </summary>
	public bool isMusic = false;

	/// <summary>
	/// The global volumes start from the saved settings, read on first use, so saved settings
	/// apply from start-up.
	/// </summary>
	private static bool savedVolumesRead = false;
	private static float soundVolume = 1f;
	private static float musicVolume = 1f;

	private float relativeVolume = 1f;
	private float fadeTarget = 1f;
	/// <summary>
	/// Change of the relative volume per second; 0 while no fade runs.
	/// </summary>
	private float fadeSpeed = 0f;
	private bool destroyWhenFaded = false;

	public static void SetSoundVolume(float volume) {
		ReadSavedVolumes();
		soundVolume = volume;
	}

	public static void SetMusicVolume(float volume) {
		ReadSavedVolumes();
		musicVolume = volume;
	}

	private static void ReadSavedVolumes() {
		if (savedVolumesRead) return;
		savedVolumesRead = true;
		soundVolume = PersistentStorageManager.data.playSound ? 1f : 0f;
		musicVolume = PersistentStorageManager.data.playMusic ? 1f : 0f;
	}

	/// <summary>
	/// Sets the relative volume (0 to 1) at once and stops a running fade.
	/// </summary>
	public void SetRelativeVolume(float volume) {
		relativeVolume = volume;
		fadeSpeed = 0f;
		destroyWhenFaded = false;
		ApplyVolume();
	}

	/// <summary>
	/// Fades the relative volume up to 1 over the given seconds.
	/// </summary>
	public void FadeIn(float seconds) {
		StartFade(1f, seconds);
		destroyWhenFaded = false;
	}

	/// <summary>
	/// Fades the relative volume down to 0 over the given seconds; with destroyWhenDone the object
	/// is destroyed once silent.
	/// </summary>
	public void FadeOut(float seconds, bool destroyWhenDone) {
		StartFade(0f, seconds);
		destroyWhenFaded = destroyWhenDone;
	}

	private void StartFade(float target, float seconds) {
		fadeTarget = target;
		float distance = Mathf.Abs(target - relativeVolume);
		// A fade with nothing left to fade ends on the next Update, so FadeOut still destroys.
		fadeSpeed = distance > 0f ? distance / seconds : float.MaxValue;
	}

	void Update() {
		if (fadeSpeed > 0f) {
			relativeVolume = Mathf.MoveTowards(relativeVolume, fadeTarget, fadeSpeed * Time.deltaTime);
			if (relativeVolume == fadeTarget) {
				fadeSpeed = 0f;
				if (destroyWhenFaded) {
					Destroy(gameObject);
				}
			}
		}
		ApplyVolume();
	}

	private void ApplyVolume() {
		ReadSavedVolumes();
		audio.volume = relativeVolume * (isMusic ? musicVolume : soundVolume);
	}
}
