/*
 * Keeps a fruit frozen at the first frame of its animation until Grow is called. Then, after a
 * random delay of zero to two seconds, it switches to the sprite named after the fruit type and
 * resumes at normal speed, so fruit on a tree grow at staggered times.
 */
using UnityEngine;
using P31RestKit;

public class Game2Fruit : MonoBehaviour {
	FruitType type;
	
	// Use this for initialization
	void Start () {
		animation.Play();
		animation.Sample();
		AnimationHelper.SetPlaySpeed(animation, 0.0f);
	}
	
	public void Grow(FruitType _type) {
		type = _type;
		Invoke("StartAnimation", Random.Range(0.0f,2.0f));
		
		
	}
	
	void StartAnimation() {
		tk2dSprite sprite = GetComponentInChildren<tk2dSprite>();
		// The sprite collection needs a sprite whose name matches the FruitType text exactly, for
		// example "Apple".
		sprite.spriteId = sprite.collection.GetSpriteIdByName(type.ToString());
		AnimationHelper.SetPlaySpeed(animation, 1.0f);
	}
	
	
}
