/// <summary>
/// One touch as the detectors hand it to their receivers: the detector that sent the message and the
/// finger (0 for the mouse or the first finger).
/// </summary>
public class UnityInputDetectorTouch {
	public UnityInputDetectorBehaviour source;
	public int fingerId;
}
