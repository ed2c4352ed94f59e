/*
 * A carrot or potato plant that grows while watered and is then pulled up. Prepare picks the
 * visible vegetable by fruit type, hides the other by scaling it to zero and attaches an
 * EndSequenceFruitPiece. PlayAnimation runs the first grow clip until Step1AnimFinished marks it
 * done, then the second. PauseAnimation freezes the second clip when watering stops.
 * GrowAnimationFinished marks the plant grown and informs Game4Step3. Dragging lifts the plant
 * upward only, at a capped speed. Once it is 0.2 units from its start, the vegetable passes to its
 * EndSequenceFruitPiece and this object is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class VegetableParent : MonoBehaviour {

	private const float MaxDragDistance = 0.2f;
	private const float MaxShakeDistance = 0.015f;
	
	public GameObject seedling;
	public bool isGrown;
	
	private bool Step1AnimationFinish;
	private bool dontPauseAnimation;
	
	private Vector3 startPosition;
	private Vector3 lastPosition;
	
	private Game4Step3 step;
	private AudioSource dragSound;
	
	private FruitType fruitType;
	private GameStepManager manager;
	
	private GameObject vegetable;
	
	private EndSequenceFruitPiece endSequenceFruitPiece;
	private float origVegetableX;
	
	private bool seedlingIsVisible = true;
	private string animationName = string.Empty;
	
	// Use this for initialization
	void Start () {
		step = FindObjectOfType(typeof(Game4Step3)) as Game4Step3;
		dragSound = GameObject.Find("sound18").GetComponent<AudioSource>();
		lastPosition = transform.position;
		
		startPosition = transform.position;
		
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
	}
	
	public void Prepare (FruitType type) {
		fruitType = type;
		
		GameObject invisibleVegetable;
		
		if (type == FruitType.Carrot) {
			vegetable = transform.Find ("Carrot").gameObject;
			invisibleVegetable = transform.Find ("Potato").gameObject;
		}
		else {
			vegetable = transform.Find ("Potato").gameObject;
			invisibleVegetable = transform.Find ("Carrot").gameObject;
		}
		
		origVegetableX = vegetable.transform.position.x;
		
		endSequenceFruitPiece = vegetable.AddComponent<EndSequenceFruitPiece>();
		
		invisibleVegetable.transform.localScale = Vector3.zero;
	}
	
	void OnDrag() {
		Vector3 displacement = transform.position - lastPosition;
		
		// Sideways and downward motion since the last frame are discarded, so the plant can only
		// be pulled up.
		displacement.x = 0.0f;
		displacement.y = Mathf.Max (0.0f, displacement.y);
		
		// Dividing by deltaTime turns the step into a speed, which is capped at 0.5 units per
		// second and converted back. At 60 fps, a 0.02 unit step is 1.2 units/s, so it is capped
		// and the plant rises about 0.0083 units that frame.
		displacement.y /= Time.deltaTime;
		
		displacement.y = Mathf.Min (displacement.y, 0.5f);
		
		displacement.y *= Time.deltaTime;
		
		transform.position = lastPosition + displacement;
		lastPosition += displacement;
		
		
		// Distance is measured from the start position, so the pull succeeds after 0.2 units of
		// total rise.
		displacement = transform.position - startPosition;
		
		// Check on shake or drag success
		if (displacement.magnitude >= MaxDragDistance) {
			
			SetVegetableOffset (0.0f);
			
			vegetable.collider.enabled = true;
			// Unparenting keeps the vegetable in the scene when this object is destroyed just
			// below.
			vegetable.transform.parent = null;
			
			endSequenceFruitPiece.freezeAllRotation = true;
			endSequenceFruitPiece.enabled = true;
			endSequenceFruitPiece.StartDrag();
			
			dragSound.Stop();
			
			Destroy(gameObject);
		}
		else {
			// Below the threshold, the vegetable is offset by 0.00375 plus a random ±0.01125. That
			// puts it between -0.0075 and +0.015 units from its original x, a jitter biased to the
			// right.
			SetVegetableOffset (MaxShakeDistance * 0.25f + MaxShakeDistance * Random.Range(-0.75f, 0.75f));
		}
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
		dragSound.audio.Play();
	}
	
	void OnTouchReleaseAnywhere() {
		dragSound.audio.Stop();
	}
	
	void SetVegetableOffset(float offset) {
		
		Vector3 pos = vegetable.transform.position;
		
		pos.x = origVegetableX + offset;
		
		vegetable.transform.position = pos;
	}
	
	public void PlayAnimation(string step1Anim, string step2Anim){
	
		if (isGrown) {
			return;
		}
		
		// The first call also fades out the seedling; the second clip plays only once
		// Step1AnimFinished has run.
		if (Step1AnimationFinish) {
			AnimationHelper.SetPlaySpeed(animation, 1.0f, step2Anim);
			animation.Play(step2Anim);
			
		}
		else {
			FadeOutTheSeedling();
			AnimationHelper.SetPlaySpeed(animation, 1.0f, step1Anim);
			animation.Play(step1Anim);
		}
		
		string animName = "growcarrot";
		
		if (manager.fruitType == FruitType.Potato) {
			animName = "growpotato";
		}
		
		// The check reads the clip chosen from the manager's fruit type, not step2Anim. Once that
		// clip is three-quarters through, PauseAnimation stops pausing it, so growth runs to the
		// end.
		if (animation[animName].normalizedTime >= 0.75f) {
			dontPauseAnimation = true;
		}
	}
	
	void Step1AnimFinished() {
		Step1AnimationFinish = true;
	}
	
	public void PauseAnimation(string step1Anim, string step2Anim){
	
		if (isGrown || dontPauseAnimation) {
			return;
		}
		
		// Only the second clip is frozen; while the first clip is running, pausing does nothing.
		if (Step1AnimationFinish) {
			AnimationHelper.SetPlaySpeed(animation, 0.0f, step2Anim);
		}
	}
	
	public void GrowAnimationFinished(){
		isGrown = true;
		step.VegetableAnimationFinished();
	}
	
	public void FadeOutTheSeedling() {
		// The flag makes the seedling fade out only once, however often watering restarts.
		if (seedlingIsVisible) {
			seedling.animation.Play("fadeout");
			seedlingIsVisible = false;
		}
	}
}
