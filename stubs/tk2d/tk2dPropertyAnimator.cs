// Stand-in for tk2dPropertyAnimator, the helper through which animations set a 2D Toolkit sprite's
// colour: its color is the colour of the tk2dSprite on the same object (its own value when there is
// none).
using UnityEngine;

public class tk2dPropertyAnimator : MonoBehaviour {
	[SerializeField]
	private Color _color = Color.white;

	public Color color {
		get {
			tk2dSprite sprite = GetComponent<tk2dSprite>();
			return sprite != null ? sprite.color : _color;
		}
		set {
			_color = value;
			tk2dSprite sprite = GetComponent<tk2dSprite>();
			if (sprite != null) sprite.color = value;
		}
	}
}
