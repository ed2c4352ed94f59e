/*
 * Drags a watering jug that tilts and pours onto seed containers. Start sets the rotatejug
 * animation to 0 percent, stops the water and turns off the area collider. A touch takes the jug
 * from the hand and starts dragging. TurnTheJug plays rotatejug forward while dragging and
 * backward to level it. JugRotatedEnd starts the water if the jug is still turned. While water is
 * emitting, GrowPlantIn plays a container's watering animation, and StopGrowPlantIn pauses only
 * the container being watered. MoveTo stops pouring and dragging and tweens the jug away.
 */
using UnityEngine;

public class WateringJug : MonoBehaviour
{
	
	public Game1Step4 step;
	public PandaHand hand;

	Drag drag;
	GameObject currentlyWatering;
	bool isTurned;
	AudioSource watersound;
	ParticleEmitter water;
	bool dragging;
	GameObject areaCollider;
	
	void Start()
	{
		AnimationHelper.SetToPercentage(animation, 0f);
		water = transform.Find("water").GetComponent<ParticleEmitter>();
		water.emit = false;
		watersound = GameObject.Find("sound04").GetComponent<AudioSource>();
		
		areaCollider = transform.Find("area-collider").gameObject;
		areaCollider.collider.enabled = false;
		
		drag = GetComponent<Drag>();
	}

	void Update ()
	{
		if (dragging) {
			// This restarts the sound if it ended while water is still pouring during a drag.
			if (!watersound.audio.isPlaying && water.emit) {
				watersound.audio.Play();
			}
		}
	}
	
	public void TurnOnTheAreaCollider()
	{
		areaCollider.collider.enabled = true;
	}
	
	public void TurnTheJug(bool startDropWater)
	{
		// The jug tilts only while dragged and not already turned, so repeated calls from
		// OnTriggerStay do nothing once it is turned.
		if (startDropWater && !isTurned && dragging) {
			animation["rotatejug"].speed = 1;
			animation.Play();
			
			isTurned = true;
		}
		else if (isTurned && !startDropWater) {
			animation["rotatejug"].speed = -1;
			// A clip that has finished is no longer playing, so its time is moved to the end to
			// play the reverse from full tilt; a tilt still in progress reverses from where it is.
			if (!animation.isPlaying) {
            	animation["rotatejug"].time = animation["rotatejug"].length;
			}
			animation.Play();

			// Water and sound stop 0.3 s after the leveling starts.
			Invoke("StopWatering", 0.3f);
			
			isTurned = false;
		}
	}

	public void JugRotatedEnd()
	{
		// If the jug was leveled before the tilt ended, no water starts.
		if (!isTurned) return;
		
		watersound.audio.Play();
		water.emit = true;
	}
	
	void StopWatering()
	{
		watersound.audio.Stop();
		water.emit = false;
		StopGrowPlantIn(currentlyWatering);
	}
	
	public void GrowPlantIn(GameObject go)
	{
		if (!water.emit) return;
		// Only one container is tracked at a time; a new one replaces the earlier one without
		// pausing it.
		currentlyWatering = go;
			
		SeedContainer container = go.GetComponent<SeedContainer>();
		container.PlayWateringAnimation();
	}
	
	public void StopGrowPlantIn(GameObject go)
	{
		// Returns early when nothing, or another container, is being watered, so a later exit
		// after StopWatering does nothing.
		if (currentlyWatering == null || go != currentlyWatering) return;
		
		SeedContainer container = go.GetComponent<SeedContainer>();
		container.PauseWateringAnimation();
		
		currentlyWatering = null;
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		if (hand != null) {
			// The first touch takes the jug from the hand and clears hand, so later touches skip
			// this.
			hand.Take();
			hand = null;
		}
		
		drag.StartDragging();
		dragging = true;
	}
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		TurnTheJug(false);
		drag.StopDragging();
		dragging = false;
	}
	
	public void MoveTo(Vector3 position)
	{
		water.emit = false;
		dragging = false;
		
		drag.StopDragging();
		watersound.audio.Stop();
		
		// Keeping the current z means only x and y change during the 2 s tween.
		position.z = transform.position.z;
		iTween.MoveTo(gameObject, position, 2f);
	}
}
