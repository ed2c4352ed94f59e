/*
 * Handles one leaf. It picks a random sprite frame, sits on layer 31 with leaf-to-leaf collisions
 * off, and starts its fade animation at the beginning. It removes itself when its trigger fires,
 * and Die plays the fade.
 */
using UnityEngine;

public class Leaves : MonoBehaviour {
	const int CollisionLayer = 31;
	
	Animation fade;

	void Start () {
		tk2dSprite sprite = transform.Find ("Sprite").GetComponent<tk2dSprite> ();
		int randomFrame = Mathf2.BetterRandomInt(0, 2);
		sprite.spriteId = sprite.collection.GetSpriteIdByName("Defoliation " + randomFrame);
		
		gameObject.layer = CollisionLayer;
		sprite.gameObject.layer = CollisionLayer;
		
		//disable collisions for leaves
		Physics.IgnoreLayerCollision(CollisionLayer, CollisionLayer);
		
		
		fade = transform.Find ("Sprite").GetComponent<Animation> ();
		AnimationHelper.SetToPercentage(fade, 0f);
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider col) {
		
		if((col = GameObject.FindGameObjectWithTag("wall").collider) != null) {
			// Destroy takes effect at the end of the frame, so the gameObject passed to
			// LeafRemoved still matches the entry in Mess's clutter list.
			Destroy(this.gameObject);
			Mess mess = FindObjectOfType(typeof(Mess)) as Mess;
			mess.LeafRemoved(this.gameObject);
		}
	}
	
	public void Die() {
		fade.Play();
	}
}
