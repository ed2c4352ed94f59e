using UnityEngine;

/// <summary>
/// The panda on "pandabarrow", the child that holds the barrow clip.
/// </summary>
public class ShopPanda : MonoBehaviour {
	/// <summary>
	/// Cosmetic: plays its animated sprite's clip, if it has one.
	/// </summary>
	public void CarryInSmile(){
		tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();
		if(sprite != null) sprite.Play();
	}
	
	/// <summary>
	/// The barrow clip's event reaches only this object; ShopDelivery on the parent stops the barrow.
	/// </summary>
	void OnArrive(){
		transform.parent.SendMessage("OnArrive");
	}
}
