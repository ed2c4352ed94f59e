// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: a sprite collection, reduced to the names of
// its sprites. A sprite's id is its index in spriteNames. The layout fills the names, either by
// setting spriteNames or with AddSprites. Nothing is drawn, so there are no textures or meshes.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour {
	public List<string> spriteNames = new List<string>();

	// For layouts: appends the names in order, so the first name added gets id 0.
	public void AddSprites(params string[] names) {
		spriteNames.AddRange(names);
	}

	// The id of the sprite with this exact name, or 0 when the collection has no such sprite.
	public int GetSpriteIdByName(string name) {
		int id = spriteNames.IndexOf(name);
		return id < 0 ? 0 : id;
	}
}
