// Stand-in for 2D Toolkit's tk2dSpriteAnimationFrame: one frame of a clip. Nothing is drawn, so a
// frame carries no sprite data; only the number of frames in a clip matters.
public class tk2dSpriteAnimationFrame {
}
