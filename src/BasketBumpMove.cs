using UnityEngine;

/// <summary>
/// A short bump of a basket when something lands in it: the basket swells a little and shrinks
/// back. Added to the basket on its first bump to remember the basket's own scale.
/// </summary>
public class BasketBumpMove : MonoBehaviour {
	private const float BumpScale = 1.1f;
	private const float BumpTime = 0.3f;

	private Vector3 restScale;

	void Awake() {
		restScale = transform.localScale;
	}

	public static void BumpBasket(GameObject basket) {
		BasketBumpMove bump = basket.GetComponent<BasketBumpMove>();
		if (bump == null) {
			bump = basket.AddComponent<BasketBumpMove>();
		}
		bump.Bump();
	}

	private void Bump() {
		// Starts from the rest scale each time, so a bump that was cut short (iTween.Stop) or is
		// still running cannot leave the basket bigger.
		transform.localScale = restScale;
		iTween.ScaleFrom(gameObject, restScale * BumpScale, BumpTime);
	}
}
