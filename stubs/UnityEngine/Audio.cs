// Stand-in for Unity's audio classes (UnityEngine): AudioSource, AudioClip and AudioListener. Nothing is heard.
// A source plays its clip in simulated time: isPlaying is true from Play until the clip's length has passed
// (at its pitch), or until Stop or Pause; a looping source plays on. Without a clip it does not play.
namespace UnityEngine {

	public sealed class AudioClip : Object {

		private float seconds;

		private AudioClip() {
		}

		/// Seconds the clip lasts.
		public float length {
			get { return seconds; }
		}

		/// Unity 4's way to make a clip in code: lengthSamples samples a channel at frequency samples a second.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) {
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.seconds = frequency > 0 ? lengthSamples / (float)frequency : 0f;
			return clip;
		}
	}

	public sealed class AudioSource : Behaviour {

		private bool playing;
		private bool paused;
		private float position;
		private float loudness = 1f;

		public AudioSource() {
			pitch = 1f;
			playOnAwake = true;
		}

		public AudioClip clip { get; set; }
		public float pitch { get; set; }
		public bool loop { get; set; }
		/// As in Unity: a source with a clip starts playing when it is enabled (made, or switched on).
		public bool playOnAwake { get; set; }

		/// 0 to 1, clamped as in Unity.
		public float volume {
			get { return loudness; }
			set { loudness = Mathf.Clamp01(value); }
		}

		public bool isPlaying {
			get { return playing; }
		}

		/// Starts the clip from the beginning, or resumes it after Pause.
		public void Play() {
			if (!isActiveAndEnabled) {
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			if (clip == null) {
				return;
			}
			if (!paused) {
				position = 0f;
			}
			paused = false;
			playing = true;
		}

		public void Stop() {
			playing = false;
			paused = false;
			position = 0f;
		}

		public void Pause() {
			if (playing) {
				playing = false;
				paused = true;
			}
		}

		private void OnEnable() {
			if (playOnAwake && clip != null) {
				Play();
			}
		}

		private void OnDisable() {
			Stop();
		}

		internal override void EngineCopied(Component original) {
			// A copy starts silent; it may play on being woken.
			playing = false;
			paused = false;
			position = 0f;
		}

		internal override void EngineUpdate() {
			if (!playing) {
				return;
			}
			if (clip == null) {
				Stop();
				return;
			}
			// Sound runs at its own pace, not scaled by Time.timeScale.
			position += Engine.FrameTime * Mathf.Abs(pitch);
			if (position >= clip.length - 1e-4f) {
				if (loop && clip.length > 0f) {
					position %= clip.length;
				} else {
					Stop();
				}
			}
		}
	}

	public sealed class AudioListener : Behaviour {
	}
}
