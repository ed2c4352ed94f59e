/*
 * Runs the digging of two holes with one shovel. A touch while the shovel is out of place tweens
 * it to the first point of the current hole's drag sequence, and a touch once it is in place
 * starts a drag that must follow that sequence. A failed trace or a release sends it back to the
 * start. A completed trace opens the hole and carries the shovel to the hole's dump target, where
 * DumpEarth shows the pile and plays the dump sprite. Its completion callback, PileSize, moves on
 * to the next hole, or after the second slides the shovel away and reports DigFinished to
 * Game3Step1.
 */
using UnityEngine;

public class NewShovelBehaviour : MonoBehaviour {

	private const int HoleCount = 2;

	private Game3Step1 step1;
	private Transform sand;
	private PandaHand hand;
	private ParticleEmitter mudEmitter;
	private tk2dAnimatedSprite aniSprite;
	private AudioSource digHoleSound;
	private AudioSource soilSound;
	private bool isDragging;

	private bool inPlace;

    private GameObjectDragSequence sequence;
    private GameObjectDragSequence sequence1;
    private GameObjectDragSequence sequence2;
	private HoleBehaviour hole;
	private GameObject hole1;
	private GameObject hole2;

	private Vector3 offset;
	
	/// <summary>
	/// One-based index of the hole being dug; SetSequence maps only 1 and 2, and any other value
	/// leaves the previous hole and sequence in place.
	/// </summary>
	private int theHoleIndex = 1;

	void Start (){
		step1 = (Game3Step1)FindObjectOfType(typeof(Game3Step1));
		sand = transform.Find("sand");
		mudEmitter = transform.Find("Particle System").GetComponent<ParticleEmitter>();
		aniSprite = transform.Find("AnimatedSprite").GetComponent<tk2dAnimatedSprite>();
		digHoleSound = transform.Find("DigHoleSound").GetComponent<AudioSource>();
		soilSound = transform.Find("SoilSound").GetComponent<AudioSource>();
		// Index 1 uses the object at the hole2 path and index 2 the one at hole1, so the hole
		// named hole2 is dug first.
		hole1 = GameObject.Find("Step1/Holes/hole2");
		hole2 = GameObject.Find("Step1/Holes/hole1");
		sequence1 = hole1.transform.Find("shovelsequence").GetComponent<GameObjectDragSequence>();
		sequence2 = hole2.transform.Find("shovelsequence").GetComponent<GameObjectDragSequence>();
		aniSprite.renderer.enabled = false;
		sand.renderer.enabled = false;
		mudEmitter.emit = false;
		SetSequence();
	}

    private void SetSequence()
    {
        if(theHoleIndex == 1)
        {
            sequence = sequence1;
            hole = hole1.GetComponent<HoleBehaviour>();
        }
        else if(theHoleIndex == 2)
        {
            sequence = sequence2;
            hole = hole2.GetComponent<HoleBehaviour>();
        }
    }
	void Update (){
		// The sequence result is checked before moving, so a failed or finished trace stops the
		// shovel on the frame it is detected.
		if(isDragging){
			if(sequence.IsSequenceFailed()){
				ResetWhileDig();
				TweenToStart();
			}
			else if(sequence.IsSequenceCompleted()){
				Debug.Log("IsSequenceCompleted");
				mudEmitter.emit = true;
				ResetWhileDig();
				hole.AppearHole();
				TweenToTarget();
			}
			else{
				Vector3 mousePos3D = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
				mousePos3D.z = transform.position.z;
				// Adds the grab offset taken in OnTouch so the shovel keeps its place relative to
				// the pointer instead of jumping to it.
				mousePos3D += offset;
				transform.position = mousePos3D;
			}
		}
	}
	private void OnTouch(UnityInputDetectorTouch touch){
		// The first touch only moves the shovel into place; inPlace and the collider come back
		// only when OnTween runs at the end of that tween.
		if(!inPlace){
			step1.TakeHand();
			TweenToStart();
		}else{
			Vector3 mousePos3D = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			mousePos3D.z = transform.position.z;
			offset = transform.position - mousePos3D;
			isDragging = true;
			// Stays off for the whole drag; it is turned back on only by OnTween after a tween to
			// the start.
			collider.enabled = false;
			sequence.StartChecking();
		}
	}

	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
		if(isDragging){
			ResetWhileDig();
			TweenToStart();
		}
	}

	private void TweenToStart (){
		collider.enabled = false;
		Vector3 targetPoint = sequence.sequence[0].transform.position;
		targetPoint.z = transform.position.z;
		object[] tweenArgs = new object[]{"position",targetPoint,"time",0.7f,"oncomplete","OnTween","oncompletetarget",this.gameObject};
		iTween.MoveTo(gameObject,iTween.Hash(tweenArgs));
	}
	
	private void TweenToTarget (){
		digHoleSound.Play();
		// With inPlace false, the next touch tweens the shovel to a start point rather than
		// dragging it.
		inPlace = false;
		sand.renderer.enabled = true;
		Vector3 target = hole.GetDumpTargetPos();
		object[] tweenArgs = new object[]{"position",target,"speed",1.5f,"easetype","linear","oncomplete","DumpEarth","oncompletetarget",gameObject};
		Debug.Log("Tweening to Target");
		iTween.MoveTo(gameObject,iTween.Hash(tweenArgs));
	}
	
	private void OnTween (){
		collider.enabled = true;
		inPlace = true;
	}

	private void ResetWhileDig (){
		sequence.StopChecking();
		isDragging = false;
		collider.enabled = false;
		sand.renderer.enabled = false;
	}

	private void DumpEarth (){
		hole.AppearPile();
		hole.PlayPileAnimation();
		sand.renderer.enabled = false;
		aniSprite.renderer.enabled = true;
		soilSound.Play();
		aniSprite.Play();
		Debug.Log("Dumping Earth");
		// PileSize runs when the dump clip finishes and drives the move to the next hole.
		aniSprite.animationCompleteDelegate = PileSize;
	}

	public void PileSize(tk2dAnimatedSprite sprite, int clipId) {
		Debug.Log("PileSize");
		mudEmitter.emit = false;
		aniSprite.Stop();
		aniSprite.renderer.enabled = false;
		// Example: after the first dump the index goes from 1 to 2 and the shovel tweens to the
		// second hole's start; after the second dump it becomes 3, above HoleCount, and the shovel
		// leaves.
		theHoleIndex ++;
		if(theHoleIndex > HoleCount){
			iTween.MoveTo(gameObject,iTween.Hash("x",3,"islocal",true,"time",1.5f,"easetype", iTween.EaseType.linear));
			step1.DigFinished();
			return;
		}
        SetSequence();
		TweenToStart();
	}
}
