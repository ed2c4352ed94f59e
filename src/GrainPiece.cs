using UnityEngine;

public class GrainPiece : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Picks a sprite variant number and builds the sprite name from it; that name must exist
		// in the sprite collection.
		int variation = Mathf2.BetterRandomInt(9, 11);
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("Wheat seed ("+variation+")");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
