/*
 * Drives one mole through three states: in its hole, outside, and dizzy after a touch. JumpOut
 * shows the mole and plays its pop-up animation. MoleOut freezes that animation and schedules a
 * tongue flick; after a random delay, GoBackToHole resumes the animation, and MoleInHole closes
 * the cycle. A touch makes the mole dizzy, shows an explosion sprite and reports to MolesStep,
 * which counts moles on the field and moles caught.
 */
using UnityEngine;

public class Mole : MonoBehaviour {
	public const float ShowTongueTime = 0.8f;
	public const float StayUpTimeMax = 2.0f;
	public const float StayUpTimeMin = 1.3f;
	private const string FACE_1_SPRITE_NAME = "mole-face-1";
	private const string FACE_2_SPRITE_NAME = "mole-face-2";
	private const string HAND_1_SPRITE_NAME = "mole-hand-1";
	private const string HAND_2_SPRITE_NAME = "mole-hand-2";
	private const float MinPitch = 0.8f;
	private const float MaxPitch = 2.7f;
    public GameObject exploadeAnimation;
	private AudioSource moleOutSound;
	private AudioSource moleClickSound;
	private AudioSource tongueSound;
	
	private enum MoleStatus { InHole, Outside, Dizzy };
	/// <summary>
	/// The mole starts as InHole, the enum's first value.
	/// </summary>
	private MoleStatus status;
	private MolesStep step;
	
	void Start() {
		step = FindObjectOfType(typeof(MolesStep)) as MolesStep;
        exploadeAnimation.renderer.enabled = false;
		moleOutSound = transform.Find("sound20").GetComponent<AudioSource>();
		tongueSound = transform.Find("sound76").GetComponent<AudioSource>();
		moleClickSound = transform.Find("sound17").GetComponent<AudioSource>();
		
		ChangeMoleFace(MoleFaces.Normal);
		
		ChangeMoleHands(true);
	}
	
	void Update () {
	}
	
	public bool IsMoleOutside() {
		if (status == MoleStatus.Outside) {
			return true;
		}
		return false;
	}
	
	public bool JumpOut() {
		// Only a mole in its hole can jump; MolesStep counts it on the field only when this
		// returns true.
		if (status != MoleStatus.InHole) {
			Debug.Log("Cannot jump out " + status.ToString());
			return false;
		}
		
		HideMe(false);
		moleOutSound.audio.Play();
		ChangeMoleHands(true);
		status = MoleStatus.Outside;
		animation.Play();
		
		return true;
	}
	
	public void GoBackToHole() {
		ChangeMoleHands(true);
		if (status != MoleStatus.Dizzy) {
			ChangeMoleFace(MoleFaces.Normal);
		}
        // Speed 1 resumes the animation that MoleOut froze at speed 0.
        AnimationHelper.SetPlaySpeed(animation, 1.0f);
	}
	
	public void MoleOut() {
		if (status != MoleStatus.Dizzy) {
			// A dizzy mole is already scheduled to go back, so it is not frozen or given new
			// timers.
			AnimationHelper.SetPlaySpeed(animation, 0.0f);
			ChangeMoleFace(MoleFaces.Normal);
            Invoke("ShowTongue", ShowTongueTime);
            // The stay-up time is drawn between 1.3 and 2.0 seconds, so the tongue at 0.8 s always
            // comes first.
            Invoke("GoBackToHole", Random.Range(StayUpTimeMin, StayUpTimeMax));
		}
	}
	
	void ShowTongue() {
		// The tongue is skipped if the mole was touched or went back before the delay ran out.
		if (status != MoleStatus.Outside) {
			return;
		}
		ChangeMoleFace(MoleFaces.TongueOut);
		// Pitch varies between 0.8 and 2.7, so repeated flicks sound different.
		float pitch = Random.Range(MinPitch, MaxPitch);
		tongueSound.audio.pitch = pitch;
		tongueSound.audio.Play();
	}
	
	void ChangeMoleFace(MoleFaces _face) {
		GameObject face = transform.Find("face").gameObject;
		GameObject tongue = transform.Find("tongue").gameObject;

		tk2dSprite spriteFace = face.GetComponent<tk2dSprite>();
		tk2dAnimatedSprite tongueSprite = tongue.GetComponent<tk2dAnimatedSprite>();
		
		if (_face == MoleFaces.Normal) {
			spriteFace.spriteId = spriteFace.collection.GetSpriteIdByName(FACE_1_SPRITE_NAME);
			tongue.renderer.enabled = false;
			tongueSprite.Stop();
		}
		else if(_face == MoleFaces.TongueOut) {
			spriteFace.spriteId = spriteFace.collection.GetSpriteIdByName(FACE_2_SPRITE_NAME);
			tongue.renderer.enabled = true;
			tongueSprite.Play("ShowTongue");
		}
		else if(_face == MoleFaces.EyesClosed) {
			// Closed eyes share the second face sprite with the tongue face but keep the tongue
			// hidden.
			spriteFace.spriteId = spriteFace.collection.GetSpriteIdByName(FACE_2_SPRITE_NAME);
			tongue.renderer.enabled = false;
			tongueSprite.Stop();
		}
	}
	
	void ChangeMoleHands(bool jumping) {
		GameObject handRight1 = transform.Find("hand-1-right").gameObject;
		GameObject handLeft1 = transform.Find("hand-1-left").gameObject;
		GameObject handRight2 = transform.Find("hand-2-right").gameObject;
		GameObject handLeft2 = transform.Find("hand-2-left").gameObject;
		
		// True shows the second pair of hands and hides the first; false does the reverse.
		if (jumping) {
			handRight1.renderer.enabled = false;
			handLeft1.renderer.enabled = false;
			handRight2.renderer.enabled = true;
			handLeft2.renderer.enabled = true;
		}
		else {
			handRight1.renderer.enabled = true;
			handLeft1.renderer.enabled = true;
			handRight2.renderer.enabled = false;
			handLeft2.renderer.enabled = false;
		}
	}
	
	public void HandsOut() {
		ChangeMoleHands(false);
	}
	
	public void MoleInHole() {
		// MoleTouched has already removed a touched mole from the field count, so reporting it
		// here would count it off twice.
		if (status != MoleStatus.Dizzy) {
			step.MoleWentBackToHole();
		}
		status = MoleStatus.InHole;
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
		Debug.Log("touch state " + status.ToString());
		// Ignoring repeat touches keeps one mole from counting as two catches.
		if (status == MoleStatus.Dizzy) {
			return;
		}
		status = MoleStatus.Dizzy;
		ChangeMoleFace(MoleFaces.EyesClosed);
		Invoke("GoBackToHole", 0.5f);
		tongueSound.audio.Stop();
		
		ExplodeMole();
		step.MoleTouched(this.gameObject);
	}
	
	void ExplodeMole() {
		exploadeAnimation.renderer.enabled = true;
		tk2dAnimatedSprite exploadeSprite = exploadeAnimation.GetComponent<tk2dAnimatedSprite>();
		
		HideMe(true);
		
		exploadeSprite.Play("Explode");
		
		moleClickSound.audio.Play();
		
		Invoke("HideExplode", 0.3f);
	}
	
	void HideExplode() {
		exploadeAnimation.renderer.enabled = false;
	}
	
	void HideMe(bool hide) {
		Vector3 hidden = new Vector3(0.0f, 0.0f, 1.0f);
		Vector3 notHidden = new Vector3(1.0f, 1.0f, 1.0f);
		if (hide) {
			transform.localScale = hidden;
		}
		else {
			transform.localScale = notHidden;
		}
	}
	
	private enum MoleFaces { Normal = 0, TongueOut = 1, EyesClosed = 2}
}
