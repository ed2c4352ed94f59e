// Stand-in for 2D Toolkit's tk2dSprite: which sprite of which collection is shown, and its colour.
// Nothing is drawn; the sprite keeps its state and the renderer on its object is a plain one.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour {
	public tk2dSpriteCollectionData collection;

	[SerializeField]
	private int _spriteId;

	[SerializeField]
	private Color _color = Color.white;

	public int spriteId {
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color {
		get { return _color; }
		set { _color = value; }
	}

	// The id of the named sprite in this sprite's collection; 0 when not found or without a collection.
	public int GetSpriteIdByName(string name) {
		return collection != null ? collection.GetSpriteIdByName(name) : 0;
	}

	public void SwitchCollectionAndSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) {
		collection = newCollection;
		_spriteId = newSpriteId;
	}

	// The sprite's bounds in its own local space, as in 2D Toolkit: every sprite here is a unit
	// square centred on its pivot (callers use the centre as a collider centre, which is local).
	public Bounds GetBounds() {
		return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
	}

	// Rebuilds the mesh in 2D Toolkit; there is no mesh here, so the state is already current.
	public void ForceBuild() {
	}
}
