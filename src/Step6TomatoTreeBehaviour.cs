/*
 * Plays the grown tomato tree's effects on request. PlayTomatoGrowUpAnimation sparkles, plays the
 * grow sound and starts the TomatoGrowUpAnimation clip. PlayYellowLeafGrowUpAnimation starts the
 * yellow-leaf sprite animation, which is the first tk2dAnimatedSprite found among the children.
 */
using UnityEngine;

public class Step6TomatoTreeBehaviour : MonoBehaviour
{
	AreaSparkle sparkle;
	AudioSource growSound;
	tk2dAnimatedSprite yellowLeafAnimation;
	
	// Use this for initialization
	void Start ()
	{
		growSound = transform.Find ("GrowSound").GetComponent<AudioSource>();
		sparkle = GetComponentInChildren<AreaSparkle> ();
		yellowLeafAnimation = GetComponentInChildren<tk2dAnimatedSprite> ();						//黄叶子动画
	}

	public void PlayTomatoGrowUpAnimation (){
		sparkle.Sparkle ();
		growSound.Play ();
		animation.Play("TomatoGrowUpAnimation");
		Debug.Log ("PlayTomatoGrowUpAnimation");
	}

	public void PlayYellowLeafGrowUpAnimation (){
		yellowLeafAnimation.Play ();														//在黄叶子开始播放动画之前已经是Visible；
		Debug.Log("PlayYellowLeafGrowUpAnimation");
	}
}
