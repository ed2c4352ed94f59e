// Stand-in for 2D Toolkit's tk2dTextMesh: a text and its colour. Nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour {
	[SerializeField]
	private string _text = "";

	[SerializeField]
	private Color _color = Color.white;

	public string text {
		get { return _text; }
		set { _text = value; }
	}

	public Color color {
		get { return _color; }
		set { _color = value; }
	}

	// Builds the mesh in 2D Toolkit; there is no mesh here, so the text and colour are already current.
	public void Commit() {
	}
}
