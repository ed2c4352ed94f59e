/*
 * Lets the player put a hole's pile back in scoops. Each touch plays a pick-up sound, advances the
 * pile sprite by one frame (hiding it after the last frame) and plays the flying mud animation,
 * with the collider off. GoToEnd then hides the mud and either re-enables the pile and advances
 * the sprout's frame, or, when the frames have run out, plants the sprout. A counter shared by all
 * piles calls GoToNextStep on Game3Step3 once two piles are finished.
 */
using UnityEngine;

public class PileBehaviour : MonoBehaviour {

	private const int HOLECOUNT = 2;
	
	public Step3SproutBehaviour sprout;
	private bool dragging;
	private static int holeIndex = 1;
	private AudioSource pickUpSound;
	private AudioSource soilFallSound;
	private tk2dAnimatedSprite aniSprite;
	private Game3Step3 game3Step3;
	private int spriteIndex;
	private int aniSpriteCount;
	private FlyMudBehaviour flyMud;
	
	private void Start (){
		// The static counter persists across scene loads, so each pile's Start sets it back to 1.
		holeIndex = 1;
		aniSprite = GetComponent<tk2dAnimatedSprite>();
		aniSprite.Play();
		aniSpriteCount = aniSprite.CurrentClip.frames.Length;
		aniSprite.Pause();
		flyMud = transform.Find("FlyMud").GetComponent<FlyMudBehaviour>();
		game3Step3 = FindObjectOfType(typeof(Game3Step3)) as Game3Step3;
		pickUpSound = transform.Find("PickUpSound").GetComponent<AudioSource>();
		soilFallSound = transform.Find("SoilFallSound").GetComponent<AudioSource>();
	}
	
	private void Update (){
	
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		pickUpSound.Play();
		SetFrame();
	}

	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
	}
	
	private void SetFrame (){
		spriteIndex++;
		collider.enabled = false;
		// Example: with 4 frames, touches set the index to 1, 2 and 3, and the fourth touch
		// reaches 4 and hides the sprite, so the next GoToEnd plants the sprout.
		if(spriteIndex >= aniSpriteCount){
			aniSprite.renderer.enabled = false;
		}else{
			aniSprite.SetFrame(spriteIndex);
			aniSprite.Pause();
		}
		flyMud.IsAppearSprite(true);
		flyMud.PlayAnimation();
	}
	
	public void GoToEnd (){
		flyMud.IsAppearSprite(false);
		if(spriteIndex >= aniSpriteCount){
			End();
		}else{
			sprout.SetSpriteFrame();
			collider.enabled = true;
		}
		soilFallSound.Play();
	}
	
	private void End (){
		sprout.Planted();
		holeIndex++;
		if(holeIndex > HOLECOUNT){
			game3Step3.GoToNextStep();
		}
	}
}
