using UnityEngine;

/// <summary>
/// A burst of stars over an area, e.g. when a step is done. The area is the shape of the
/// ParticleEmitters on this object and its children.
/// </summary>
public class AreaSparkle : MonoBehaviour {
	/// <summary>
	/// One burst from every emitter; emitters that emit all the time are left as they are.
	/// </summary>
	public void Sparkle() {
		foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>()) {
			emitter.Emit();
		}
	}
}
