// Stand-in for 2D Toolkit's tk2dAnimatedSprite: a sprite that plays named clips. The layout gives
// the clips (AddClip or the clips array) and clipId, the clip Play() starts. Frames advance in the
// sprite's own Update by Time.deltaTime x fps; a looped clip wraps, a once clip stops on its last
// frame and then calls animationCompleteDelegate. Nothing is drawn.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite {
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// The clip Play() plays; Play(name) sets it to the named clip.
	public int clipId;

	public AnimationCompleteDelegate animationCompleteDelegate;

	private tk2dSpriteAnimationClip currentClip;
	private float clipTime;
	private int frame;
	private bool playing;
	private bool paused;

	public tk2dSpriteAnimationClip CurrentClip {
		get { return currentClip; }
	}

	// For layouts: appends a clip and returns it; the first clip added has id 0.
	public tk2dSpriteAnimationClip AddClip(string name, int frameCount, float fps, tk2dSpriteAnimationClip.WrapMode wrapMode) {
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip(name, frameCount, fps, wrapMode);
		tk2dSpriteAnimationClip[] grown = new tk2dSpriteAnimationClip[clips.Length + 1];
		clips.CopyTo(grown, 0);
		grown[clips.Length] = clip;
		clips = grown;
		return clip;
	}

	// Plays clip clipId from its first frame.
	public void Play() {
		PlayClip(clipId);
	}

	// Plays the named clip from its first frame. An unknown name changes nothing.
	public void Play(string name) {
		for (int i = 0; i < clips.Length; i++) {
			if (clips[i] != null && clips[i].name == name) {
				PlayClip(i);
				return;
			}
		}
	}

	// Holds the current frame until the next Play.
	public void Pause() {
		paused = true;
	}

	// Stops the clip on the frame it shows.
	public void Stop() {
		playing = false;
		paused = false;
	}

	// Shows frame n of the current clip (wrapped to the clip's length); playing goes on from
	// there. A negative frame, or no clip yet, is ignored.
	public void SetFrame(int n) {
		if (n < 0 || currentClip == null || currentClip.frames.Length == 0) return;
		frame = n % currentClip.frames.Length;
		clipTime = frame;
	}

	private void PlayClip(int id) {
		if (id < 0 || id >= clips.Length || clips[id] == null) return;
		clipId = id;
		currentClip = clips[id];
		clipTime = 0f;
		frame = 0;
		playing = true;
		paused = false;
	}

	void Update() {
		if (!playing || paused || currentClip == null) return;
		int count = currentClip.frames.Length;
		if (count == 0) {
			playing = false;
			return;
		}
		clipTime += Time.deltaTime * currentClip.fps;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) {
			clipTime %= count;
			frame = (int)clipTime;
		} else if (clipTime >= count) {
			frame = count - 1;
			playing = false;
			if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
		} else {
			frame = (int)clipTime;
		}
	}
}
