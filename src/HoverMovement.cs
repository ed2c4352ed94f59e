using UnityEngine;

/// <summary>
/// A gentle hover: the object bobs up and down, or sways sideways after HoveringRight, until
/// DisableHover. It moves the object by small steps that add up to no more than a few hundredths
/// of a unit, so tweens and the Rigidbody keep moving it as before.
/// </summary>
public class HoverMovement : MonoBehaviour {
	/// <summary>
	/// Largest distance from where the hover started, in world units.
	/// </summary>
	private const float Amplitude = 0.03f;
	/// <summary>
	/// Seconds for one swing there and back.
	/// </summary>
	private const float Period = 3f;

	private Vector3 direction = Vector3.up;
	private bool hovering = true;
	private float phase = 0f;

	/// <summary>
	/// Sways sideways, starting to the right, instead of bobbing.
	/// </summary>
	public void HoveringRight() {
		direction = Vector3.right;
		phase = 0f;
		hovering = true;
	}

	/// <summary>
	/// Stops hovering where the object is now.
	/// </summary>
	public void DisableHover() {
		hovering = false;
	}

	void Update() {
		if (!hovering) return;
		// Steps follow the slope of a sine, so over a whole swing they add up to nothing.
		float angularSpeed = 2f * Mathf.PI / Period;
		float step = Amplitude * angularSpeed * Mathf.Cos(phase * angularSpeed) * Time.deltaTime;
		phase += Time.deltaTime;
		transform.position += direction * step;
	}
}
