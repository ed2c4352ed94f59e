/*
 * Start parks the pandabarrow animation at its end. Deliver gives the fruit type to the pile and
 * plays the barrow and door animations, and OnArrive freezes the barrow by setting its play speed
 * to zero.
 */
using UnityEngine;

public class ShopDelivery : MonoBehaviour {
	private new Animation animation;
	
	// Use this for initialization
	void Start () {
		animation = transform.Find("pandabarrow").animation;
		AnimationHelper.SetToPercentage(animation, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Deliver(FruitType fruitType){
		GetComponentInChildren<ShopPanda>().CarryInSmile();
		GetComponentInChildren<ShopFruitPile>().fruitType = fruitType;
		animation.Play();
		transform.Find("door").animation.Play();
	}
	
	void OnArrive(){
		AnimationHelper.SetPlaySpeed(animation, 0.0f);
	}
}
