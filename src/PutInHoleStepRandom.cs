/*
 * Picks one of five seed colors at Start and applies the matching sprite to the sprout in
 * PrepareStep. StartStep shows the PandaHand at the sprout and turns on the renderer of the
 * sprout's first child. Reset replays StartStep after one second.
 */
using UnityEngine;

public class PutInHoleStepRandom : MonoBehaviour
{
	PandaHand hand;
	GameObject sprout;	
	
	public int randomseed;	
	
	void Start () {
		
		sprout = transform.Find("Sprout").gameObject;
		hand = (PandaHand)transform.Find("PandaHand").GetComponent(typeof(PandaHand));
		
		randomseed = Mathf2.BetterRandomInt(1,5);
		Debug.Log (randomseed);
	}
	
	void Update () {
	}
	
	void PrepareStep()
	{
		tk2dSprite sprite = sprout.GetComponentInChildren(typeof(tk2dSprite)) as tk2dSprite;
		
		// A value outside 1 to 5 keeps the sprite's current image. The names must match the sprite
		// collection exactly, including case.
		switch ( randomseed) {

		case 1:
			sprite.spriteId = sprite.GetSpriteIdByName("bule seeds");
			break;
		
		case 2:
			sprite.spriteId = sprite.GetSpriteIdByName("Red seeds");
			break;	
		
		case 3:
			sprite.spriteId = sprite.GetSpriteIdByName("Green seeds");
			break;
		
		case 4:
			sprite.spriteId = sprite.GetSpriteIdByName("Orange Seeds");
			break;
		
		case 5:
			sprite.spriteId = sprite.GetSpriteIdByName("Purple seeds");
			break;
		}
	}
	
	public void Reset()
	{
		Invoke ("StartStep", 1);
	}

	void StartStep()
	{
		hand.Show(sprout);
		sprout.transform.GetChild(0).renderer.enabled = true;
		
	}

}
