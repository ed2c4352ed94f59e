/*
 * Controls one planting container: which fruit it shows, its grow animation and sounds, and when
 * it counts as watered or ripe. SetType chooses the leaves or blueberry child and wires up its
 * berries. GrowPlant starts the grow animation once. Watering plays or pauses that animation at
 * speed 1 or 0, and EndOfAnimationReached marks the container watered and tells Game1Step4. Static
 * lists shared by every instance track which containers are being watered, so the looping grow
 * sound fades in with the first and out with the last. BerryRipened tells Game1Step5 once every
 * berry is ripe.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeedContainer : MonoBehaviour
{
	private bool isSeedPlanted = false;
	private FruitType type = FruitType.StrawBerry;
	private bool isWatered = false;
	private ParticleEmitter emitter;
	private List<RipeBerry> berries;
	private bool isRipe;
	private string animationName = string.Empty;
	private Transform animationGO;
	//animation time placeholder
	private const float STRAWBERRY_ANIM_PLACEHOLDER = 1.337402f;
	/// <summary>
	/// Used with the strawberry value above by SetAnimationPositionFirstComplited. Both are clip
	/// times, in seconds, for each fruit's pause point.
	/// </summary>
	private const float BLUEBERRY_ANIM_PLACEHOLDER = 1.358717f;
	//sounds
	private AudioSource growsound;
	private AudioSource growsound2;
	private AudioSource turnsound;
	private AudioSource starsound;
	private AudioSource changeColorSound;
	private bool isTouched;
	private Vector3 SCALE_TO_SIZE = new Vector3(0.5f, 0.5f, 1f);
	private float currentAnimationTime;
	private float normalPitch;
	private bool dontPauseAnimation = false;
	/// <summary>
	/// Each planting shifts the grow-sound pitch by up to this amount in either direction.
	/// </summary>
	public float maxPitchChange = 0.1f;
	
	/// <summary>
	/// Static and shared by every container, and created by the first instance's Start.
	/// wateringList holds the containers whose animation is currently playing because of watering.
	/// </summary>
	private static List<SeedContainer> wateringList = null;
	private static List<SeedContainer> instances = null;
	
	// Use this for initialization
	void Start () {
		
		// Both lists are created together, so checking one is enough. Statics outlive scene loads,
		// which is why OnDestroy removes each instance.
		if(wateringList == null)  
		{
			instances = new List<SeedContainer> ();
			wateringList = new List<SeedContainer> ();
		}
		
		instances.Add(this);
		
		Transform areaSparkle = transform.Find("areasparkle");
		growsound = GameObject.Find("sound02").GetComponent<AudioSource>();
		growsound2 = GameObject.Find("sound03").GetComponent<AudioSource>();
		turnsound = GameObject.Find("sound14").GetComponent<AudioSource>();
		starsound = GameObject.Find ("sound05").GetComponent<AudioSource> ();
		changeColorSound = GameObject.Find ("sound15").GetComponent<AudioSource>();
		
		if (areaSparkle != null) {
			// The emitter is looked up only when an areasparkle child exists.
			emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
			emitter.emit = false;
		}
		

		normalPitch = growsound.audio.pitch;
		
		// The loop starts silent and stopped; FadeInGrowSound raises it when watering begins.
		growsound2.GetComponent<AudioVolumeControl> ().SetRelativeVolume (0f);
		growsound2.loop = true;
		growsound2.Stop ();
	}
	
	// Called by RipeBerry scripts, when anyone of the berries is ripenned, 
	// then check to see wether seedcontainer needs to be ripned
	public void BerryRipened () {
		
		
		
		// Returns at the first unripe berry, so the container ripens only on the call where all
		// its berries are ripe. The berries list comes from SetType, which must run first.
		foreach (RipeBerry berry in berries) {
			if (!berry.IsRipe ()) {
				return;
			}
		}
		
		EmitStars ();
		
		isRipe = true;
		
		// Disabling the collider and DragRotate stops further touches and rotation on a ripe
		// container.
		gameObject.collider.enabled = false;
		( (DragRotate) gameObject.GetComponent (typeof (DragRotate))).enabled = false;
		
		
		Game1Step5 game1step5 = FindObjectOfType(typeof(Game1Step5)) as Game1Step5;
		changeColorSound.audio.Play ();
		game1step5.ContainerRipened (); 
		
	}
	
	/// <summary>
	/// Shows one of two child models by scaling it to one and the other to zero, and sets the clip
	/// name that every animation method uses. Any type other than StrawBerry takes the blueberry
	/// branch.
	/// </summary>
	public void SetType (FruitType _type, bool unripe) {
		type = _type;
		if (type == FruitType.StrawBerry) {
			animationName = "growstrawberry";
			animationGO = transform.Find ("leaves");
			transform.Find ("blueberry").localScale = Vector3.zero;
		} else {
			animationName = "growblueberry";
			animationGO = transform.Find ("blueberry");
			transform.Find ("leaves").localScale = Vector3.zero;
		}
		
		animationGO.localScale = Vector3.one;
		
		//find containers berries
		berries = new List<RipeBerry> (animationGO.GetComponentsInChildren<RipeBerry> ());
		foreach ( RipeBerry berry in berries) {
				Debug.Log ("Setting normal berry "+ unripe);
				berry.SetContainer(this);
				berry.SetType (type);
		}
		
		NormalBerry[] normalBerries = GetComponentsInChildren<NormalBerry> ();
		foreach (NormalBerry normalBerry in normalBerries) {
			normalBerry.SetType (type, unripe);
		}
	}
	
	public bool IsRipe () {
		return isRipe;
	}
	
	/// <summary>
	/// Seed was put to hole and plant is starting to grow
	/// If plant has allready given a seed then call will return false
	/// This method returns false if seed has allready been put to this seed container.
	/// </summary>
	public bool GrowPlant()
	{
		bool success = true;
		if (!isSeedPlanted) {
			growsound.audio.Stop ();
			EmitStars();
			// Example: with maxPitchChange 0.1 and a normal pitch of 1, the pitch lands between
			// 0.9 and 1.1.
			float pitchModifier = Random.Range (-maxPitchChange, maxPitchChange);
			growsound.audio.pitch = normalPitch - pitchModifier;
			growsound.audio.Play();
			PlayGrowPlantAnimation();
		
			isSeedPlanted = true;
		} else {
			success = false;
		}
		
		return success;
		
	}
	
	private void PlayGrowPlantAnimation()
	{
		AnimationHelper.SetPlaySpeed (animation, 1f);
		animation.Play (animationName);
		
	}
	
	/// <summary>
	/// Will be called when 'FertilizedTree' -script confirms the ripeness
	/// of containers
	/// </summary>
	public void FirstAnimationPartComplited () {
		// Pauses at the first part's end unless watering has already finished.
		if (!isWatered) {
			AnimationHelper.SetPlaySpeed (animation, 0f);
		}
		Debug.Log ("Animation stop time" + animation [animationName].time);
	}
	
	/// <summary>
	/// Play restarts the clip and speed 0 then holds it on its first frame.
	/// </summary>
	public void SetAnimationPositionToBegining () {
		animation.Play (animationName);
		AnimationHelper.SetPlaySpeed (animation, 0f);
	}
	
	public void SetAnimationPositionFirstComplited () {
		// Restarts paused at the beginning, then jumps to the fruit's pause point.
		SetAnimationPositionToBegining ();
		if (type == FruitType.StrawBerry) {
			animation [animationName].time = STRAWBERRY_ANIM_PLACEHOLDER;
			currentAnimationTime = STRAWBERRY_ANIM_PLACEHOLDER;
		} else {
			animation [animationName].time = BLUEBERRY_ANIM_PLACEHOLDER;
			currentAnimationTime = BLUEBERRY_ANIM_PLACEHOLDER;
		}
	
		
	}
	
	public void PrepareForEndSequence()
	{
        NormalBerry[] normalBerries = animationGO.GetComponentsInChildren<NormalBerry>();
        
        foreach (NormalBerry normalBerry in normalBerries)
		{
            normalBerry.PrepareForEndSequence();
		}
    }
	
	public void SetAnimationPositionToEnd() {
		animation.Play (animationName);
		AnimationHelper.SetToEnd (animation);
	}
	
	public void EndOfAnimationReached () {
		// Removal happens before the count check in the lines below, so this container's own entry
		// does not keep the loop playing.
		wateringList.Remove (this);
		transform.collider.enabled = false;
		EmitStars();
		isWatered = true;
		// The loop fades out only when no other container is still being watered.
		if (wateringList.Count == 0) FadeOutGrowSound();
		starsound.audio.Play();
		Game1Step4 game1step4 = FindObjectOfType(typeof(Game1Step4)) as Game1Step4;
		game1step4.WateredContainer(); 
	}
	
	public void PlayWateringAnimation () {
		if (isWatered)  {
			return;
		}
		
		// Cancels a pending StopGrowSound on every container, because another instance may have
		// scheduled the fade-out.
		instances.ForEach ((i) => i.CancelInvoke ("StopGrowSound"));
		
		Debug.Log ("Play animation --");
		AnimationHelper.SetPlaySpeed (animation, 1f);
		// A container joins the list only once, and only joining triggers a fade-in.
		if (!wateringList.Contains (this)) {
			wateringList.Add (this);
			FadeInGrowSound ();
		}
		
		// Past 85% of the clip, pausing is turned off, so the animation runs to its end even if
		// watering stops.
		if (animation [animationName].normalizedTime >= 0.85f) {
			dontPauseAnimation = true;
		}
		
	}
	
	void Update () {
		
	}
	
	public void PauseWateringAnimation () {
		if (dontPauseAnimation) {
			return;
		}
		AnimationHelper.SetPlaySpeed (animation, 0f);
		
		// Fades out only when this is the last container being watered. Other containers still in
		// the list keep the loop going.
		if (wateringList.Count == 1 && wateringList.Contains (this)) {
			FadeOutGrowSound ();
		}
		
		wateringList.Remove (this);
	}
	
	private void FadeInGrowSound () {
		CancelInvoke ("StopGrowSound");
		AudioVolumeControl volumeControl = growsound2.GetComponent<AudioVolumeControl> ();
		volumeControl.FadeIn (1f);
		count++;
		// Play is called only when the loop is not already playing.
		if (!growsound2.isPlaying) {
			growsound2.Play ();
		}
	}
	
	private void FadeOutGrowSound () {
		AudioVolumeControl volumeControl = growsound2.GetComponent<AudioVolumeControl> ();
		volumeControl.FadeOut (1f, false);
		// The 1 s delay matches the fade length. PlayWateringAnimation and FadeInGrowSound cancel
		// it if watering resumes first.
		Invoke ("StopGrowSound", 1f);
	}
	
	private void StopGrowSound () {
		growsound2.Pause ();
	}
	
	private void EmitStars () {
		emitter.Emit ();
	}
	
	public bool IsPlantWatered () {
		return isWatered;
	}
	
	void OnTouch (UnityInputDetectorTouch touch)
	{
		if (!isTouched) {
			turnsound.audio.Play ();
		}
		isTouched = true;
	}
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		isTouched = false;
	}
	
	/// <summary>
	/// Keeps the static lists from holding destroyed containers across scene changes.
	/// </summary>
	void OnDestroy () {
		wateringList.Remove (this);
		instances.Remove (this);
	}
	
	private int count;
}
