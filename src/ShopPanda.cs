using UnityEngine;

/// <summary>
/// The panda on "pandabarrow", the child that holds the barrow clip.
/// </summary>
public class ShopPanda : MonoBehaviour {
	/// <summary>
	/// Cosmetic: plays its animated sprite's smile clip.
	/// </summary>
	public void CarryInSmile(){
		GetComponent<tk2dAnimatedSprite>().Play("smile");
	}
	
	/// <summary>
	/// The barrow clip's event reaches only this object; ShopDelivery on the parent stops the barrow.
	/// </summary>
	void OnArrive(){
		transform.parent.SendMessage("OnArrive");
	}
}
