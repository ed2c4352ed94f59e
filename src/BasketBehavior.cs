/*
 * A basket that catches falling corn. Start caches child sounds, two marker positions and the
 * Game5Step3 step. SlideIn tweens the basket to the slide-in marker, and when that tween ends the
 * step enables the corn colliders. MoveBasketBelowCorn slides the basket sideways under a cut
 * corn. When a corn enters the trigger it is parented to the basket, a sound plays and the basket
 * bumps; once no PeelCornBehavior objects remain in the scene, the basket sparkles.
 */
using UnityEngine;

public class BasketBehavior : MonoBehaviour {

	public bool doSparkle = true;
	public int stepId;

	Vector3 sinkPos;
	AudioSource soundFallInBasket;
	AudioSource soundSlideIn;
	

	Vector3 slideInPos;
	Game5Step3 step;
	// Use this for initialization
	void Start () {
		soundSlideIn = transform.FindChild("SoundSlideIn").audio;
		sinkPos = transform.FindChild("SinkPos").position;
		slideInPos = transform.FindChild("SlideInPos").position;
		soundFallInBasket = transform.FindChild("SoundFallInBasket").audio;
		step = FindObjectOfType(typeof(Game5Step3)) as Game5Step3;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void MoveBasketBelowCorn(float x) {
		// Stopping any running tween first keeps an earlier move from competing with this one when
		// several corns are cut in quick succession.
		iTween.Stop(gameObject);
		Vector3 pos = new Vector3(x, transform.position.y, transform.position.z);
		iTween.MoveTo(transform.gameObject, pos, 1.5f);
	}

	void OnTriggerEnter(Collider col) {
		if (col.GetComponent<CornBehavior>() != null) {
			soundFallInBasket = transform.FindChild("SoundFallInBasket").audio;
			soundFallInBasket.Play();
			// Parenting the corn makes it ride along with the basket's later tweens and bumps.
			col.transform.parent = transform;
			CheckCurrentCornCount();
			iTween.Stop(gameObject);
			BasketBumpMove.BumpBasket(gameObject);
		}

	}

	public void SlideIn() {
		soundSlideIn.Play();
		// iTween calls SlideInEnd on this object once the 1.5 s ease-in-back move finishes, so
		// corn can only be cut after the basket is in place.
		iTween.MoveTo(transform.gameObject, iTween.Hash("position", slideInPos, "time", 1.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SlideInEnd", "oncompletetarget", gameObject));
	}

	void SlideInEnd() {
		step.EnableCornCollider(true);
	}

	void CheckCurrentCornCount() {
		PeelCornBehavior[] peelCornbehaviors = FindObjectsOfType(typeof(PeelCornBehavior)) as PeelCornBehavior[];
		int cornInTheField = peelCornbehaviors.Length;
		// With zero peel corns left in the field, the basket sparkles. This only happens if
		// doSparkle is set.
		if (cornInTheField == 0) {
			Sparkle();
		}
	}

	public void Sparkle() {
		if (doSparkle) {
			AreaSparkle sparkle = transform.GetComponentInChildren<AreaSparkle>();
			sparkle.Sparkle();
		}
	}
}
