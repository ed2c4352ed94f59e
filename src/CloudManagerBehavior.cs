/*
 * Chooses the rain ambience from how many dark clouds have been added. The first cloud starts
 * small rain, the third switches to medium rain and the fourth to a storm; other counts change
 * nothing. Each switch stops the previous sound and fades the new one in from silence over one
 * second. AfterRain swaps to the after-rain sound the same way.
 */
using UnityEngine;

public class CloudManagerBehavior : MonoBehaviour {

	AudioSource soundStorm;
	AudioSource soundMediumRain;
	AudioSource soundSmallRain;
	AudioSource soundAfterRain;
	AudioSource wheatGrowUpSound;

	int currentDarkCloudCount;

	AudioSource currentAudio;

	// Use this for initialization
	void Start () {
		soundStorm = GameObject.Find("SoundStorm").audio;
		soundSmallRain = GameObject.Find("SoundSmallRain").audio;
		soundMediumRain = GameObject.Find("SoundMediumRain").audio;
		soundAfterRain = GameObject.Find("SoundAfterRain").audio;
		wheatGrowUpSound = GameObject.Find("WheatGrowUpSound").audio;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddDarkCloudCount() {
		currentDarkCloudCount++;

		// The first branch does not stop anything, because currentAudio is first assigned here.
		if (currentDarkCloudCount == 1) {
			if (currentAudio != soundSmallRain) {
				currentAudio = soundSmallRain;
				currentAudio.audio.Play();
				FadeInVolume();
			}
		} else if (currentDarkCloudCount == 3) {
			if (currentAudio != soundMediumRain) {
				// Stop the previous loop so it does not keep playing under the new one.
				currentAudio.audio.Stop();
				currentAudio = soundMediumRain;
				currentAudio.audio.Play();
				FadeInVolume();
			}
		} else if (currentDarkCloudCount == 4) {
			if (currentAudio != soundStorm) {
				currentAudio.audio.Stop();
				currentAudio = soundStorm;
				currentAudio.audio.Play();
				FadeInVolume();
			}
		}
	}

	public void AfterRain() {
		currentAudio.Stop();
		currentAudio = soundAfterRain;
		currentAudio.Play();
		FadeInVolume();
	}

	void FadeInVolume() {
		// Volume drops to zero first so that FadeIn rises from silence over fadeInTime seconds.
		currentAudio.transform.GetComponent<AudioVolumeControl>().SetRelativeVolume(0);
		float fadeInTime = 1;
		currentAudio.transform.GetComponent<AudioVolumeControl>().FadeIn(fadeInTime);
	}
}
