/*
 * Shows a berry sprite chosen by fruit type and ripeness, enlarges its sphere collider around the
 * sprite, and for the end sequence shrinks the collider and adds an EndSequenceFruitPiece.
 */
using UnityEngine;

public class NormalBerry : MonoBehaviour
{
	void Start()
	{
	}
	
	public void SetType(FruitType type, bool unripe)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		
		string spritename = "Berry"+type.ToString();
		// For example, an unripe berry whose type prints as X gets "BerryXUnripe", and a ripe one
		// gets "BerryX".
		spritename += unripe ? "Unripe" : string.Empty;
		sprite.spriteId = sprite.GetSpriteIdByName(spritename);
		
		SphereCollider collider = this.collider as SphereCollider;
		if (collider != null) {
			// The radius doubles on every SetType call, so repeated calls compound; one SetType
			// followed by PrepareForEndSequence leaves 2 / 1.25 = 1.6 times the original radius.
			collider.radius *= 2;
			collider.center = sprite.GetBounds().center;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	public void PrepareForEndSequence()
	{
		Debug.Log("--  PrepareForEndSequence()");
		
		SphereCollider collider = this.collider as SphereCollider;
		// Unlike SetType, this does not check for null, so the object must have a SphereCollider.
		collider.radius /= 1.25f;
		
		gameObject.AddComponent<EndSequenceFruitPiece>();
	}
}
