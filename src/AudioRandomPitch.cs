using UnityEngine;

/// <summary>
/// Gives its AudioSource a new random pitch each time the sound starts, so a repeated sound does
/// not sound the same every time. Disabled, it leaves the pitch alone.
/// </summary>
public class AudioRandomPitch : MonoBehaviour {
	public float minPitch = 0.9f;
	public float maxPitch = 1.1f;

	private bool wasPlaying = false;

	void Update() {
		AudioSource source = audio;
		if (source == null) return;
		if (source.isPlaying && !wasPlaying) {
			source.pitch = Random.Range(minPitch, maxPitch);
		}
		wasPlaying = source.isPlaying;
	}
}
