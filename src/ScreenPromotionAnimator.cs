/*
 * Plays this object's promotion animation from the start, once AnimateOnceAfterPictureIsLoaded has
 * been called and the ScreenPromotionScript on the same object reports loaded. This happens only
 * if showPromotion was on at Start. Until then, the animation is held at its first frame.
 */
using UnityEngine;

public class ScreenPromotionAnimator : MonoBehaviour {
	
	ScreenPromotionScript screenPromotion;
	bool animateScreenPromotion;
	bool showScreenPromotion = true;
		
	void Start () 
	{
		screenPromotion = this.GetComponent<ScreenPromotionScript>();
	    showScreenPromotion = PersistentStorageManager.data.showPromotion;
		AnimationHelper.SetToPercentage(this.animation, 0);	
	}
	
	void Update () 
	{
		if (showScreenPromotion ){
        TryToAnimateScreen();
		}
	}
	
	public void ResetAnimation()
	{
		AnimationHelper.SetToPercentage(this.animation, 0);	
	}
	
	public void AnimateOnceAfterPictureIsLoaded()
	{
		animateScreenPromotion = true;
	}
	
	void TryToAnimateScreen()
	{
		if (animateScreenPromotion && screenPromotion.IsLoaded())
		{
			// Clearing the flag first makes this a single play per request.
			animateScreenPromotion = false;
			AnimationHelper.SetToPercentageAndPlay(this.animation, 0);				
		}
	}
}
