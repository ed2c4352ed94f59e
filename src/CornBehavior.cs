/*
 * A corn cob on a stalk that is cut once. The first DropCorn plays the cut sound, reports the cut
 * to Game5Step3 and shakes the parent. It then moves up one level in the hierarchy and wobbles for
 * a second, after which StartFall turns on physics so it drops. Meanwhile the basket with stepId 3
 * moves under the corn's x position.
 */
using UnityEngine;
using System.Collections.Generic;

public class CornBehavior : MonoBehaviour {
	public enum CornType {
		CutCorn,
		PeelCorn,
	}
	
	private const int stepId = 3;
	
	public CornType cornType;

	List<BasketBehavior> baskets;

	bool isCornDropped;

	Game5Step3 step3;

	AreaSparkle sparkle;

	public bool hasLine;

	AudioSource soundCut;
	
	// Use this for initialization
	void Start () {
		step3 = FindObjectOfType(typeof(Game5Step3)) as Game5Step3;
		baskets = new List<BasketBehavior>((FindObjectsOfType(typeof(BasketBehavior)) as BasketBehavior[]));
		
		sparkle = transform.GetComponentInChildren<AreaSparkle>();
		
		soundCut = transform.FindChild("SoundCut").audio;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void StartFall() {
		transform.rigidbody.isKinematic = false;
		transform.rigidbody.useGravity = true;
	}
	
	public void DropCorn() {
		if (!isCornDropped) {
			soundCut.Play();
			step3.CutCornNumber();

			transform.parent.SendMessage("DoShake");
			
			// Reparenting to the grandparent detaches the corn from the shaken parent, so it no
			// longer follows that object.
			transform.parent = transform.parent.parent;
			
			iTween.ShakeRotation(gameObject, iTween.Hash("z", 4.0f, "time", 1.0f, "oncomplete", "StartFall", "oncompletetarget", gameObject));
			// Only a basket whose stepId equals 3 follows the corn; if none matches, no basket
			// moves.
			BasketBehavior basket = baskets.Find(b => b.stepId == stepId);
			if (basket != null) {
				basket.MoveBasketBelowCorn(transform.position.x);
			}

			isCornDropped = true;
		}
		
		// This runs on every call, not only the first, so the cut line is hidden again each time.
		if (hasLine) {
			transform.FindChild("line").GetComponent<tk2dSprite>().renderer.enabled = false;
		}
	}
}
