/*
 * A rake the player drags over the field. Each OnDrag cuts the field at the "harrowpoint" child,
 * and particles and the plough sound run only while a cut actually removes something. The first
 * touch tells the assigned hand to take the rake. MoveTo removes dragging and tweens the rake to a
 * point over 1 s.
 */
using UnityEngine;

public class Rake : MonoBehaviour
{
	public PandaHand hand;
	
	private CutOutImage field;
	private Vector3 lastPosition;
	private ParticleEmitter emitter;
	
	private GameObject harrowPoint;
	private AudioSource ploughLandSound;
	
	void Start()
	{
		harrowPoint = transform.Find("harrowpoint").gameObject;
		ploughLandSound = transform.Find("PloughLandSound").GetComponent<AudioSource>();
		
		field = FindObjectOfType(typeof(CutOutImage)) as CutOutImage;
		emitter = GetComponentInChildren<ParticleEmitter>();
		emitter.emit = false;
	}

	private void OnDrag()
	{
		int cutted = field.CutOutAt(harrowPoint.transform.position);
		
		Debug.Log("cutted "+cutted);
		// A positive count means this drag cut part of the field. The sound starts only if it
		// isn't already playing, so continuous dragging doesn't restart it.
		if (cutted > 0) {
			emitter.emit = true;
			if (!ploughLandSound.isPlaying) {
				ploughLandSound.Play();
			}
		} else {
			emitter.emit = false;
			ploughLandSound.Stop();
		}
			
		lastPosition = harrowPoint.transform.position;
	}
	
	private void OnDragEnd()
	{
		emitter.emit = false;
		ploughLandSound.Stop();
	}
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		if (hand != null) {
			hand.Take();
			// Clearing the hand makes Take run only on the first touch.
			hand = null;
		}
	}
	
	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
	}

	public void MoveTo(Vector3 position)
	{
		emitter.emit = false;
		// Removing the Drag component stops the player from moving the rake while the tween runs.
		Destroy(GetComponent<Drag>());
		iTweenParams tween = new iTweenParams();
		tween.time = 1f;
		// The rake keeps its own z, so only x and y come from the target.
		tween.position = Vector3Helper.ModifyZ(position, transform.position.z);
		tween.easeType = iTween.EaseType.easeInCubic;
		iTween.MoveTo(gameObject, tween.ToHash());
	}
}
