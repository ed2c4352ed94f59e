using UnityEngine;

/// <summary>
/// Gives its AudioSource a new random pitch each time the sound starts, so a repeated sound does
/// not sound the same every time. Disabled, it leaves the pitch alone.
/// </summary>
public class AudioRandomPitch : MonoBehaviour {
	private const float MinPitch = 0.9f;
	private const float MaxPitch = 1.1f;

	private bool wasPlaying = false;

	void Update() {
		AudioSource source = audio;
		if (source.isPlaying && !wasPlaying) {
			source.pitch = Random.Range(MinPitch, MaxPitch);
		}
		wasPlaying = source.isPlaying;
	}
}
