// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip: a named clip with its frames, frame rate and
// wrap mode (looped or played once). The layout makes clips, e.g. through tk2dAnimatedSprite.AddClip.
public class tk2dSpriteAnimationClip {
	public enum WrapMode {
		Loop,
		Once
	}

	public string name;
	public tk2dSpriteAnimationFrame[] frames;
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;

	public tk2dSpriteAnimationClip(string name, int frameCount, float fps, WrapMode wrapMode) {
		this.name = name;
		this.fps = fps;
		this.wrapMode = wrapMode;
		frames = new tk2dSpriteAnimationFrame[frameCount];
		for (int i = 0; i < frameCount; i++) frames[i] = new tk2dSpriteAnimationFrame();
	}
}
