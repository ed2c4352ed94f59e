/*
 * Moves the harvester for Game6Step4. MoveTo sets a target and a speed. Update steps toward the
 * target and runs the callback when it arrives. The direction of travel sets the facing, the
 * particle direction and the animation play speed. Contact with wheat colliders harvests through
 * Game6Step4 and grows the straw pile.
 */
using UnityEngine;

/// <summary>
/// Controls the harvester status.
/// </summary>
public class Harvester : MonoBehaviour {
	/// <summary>
	/// Game6Step4 uses fast moves for driving off screen and back in, at twice the speed of
	/// player-driven cutting.
	/// </summary>
	const float NormalSpeed = 0.44f, HighSpeed = 0.88f;
	bool movingLeft = true;
	
	HarvesterReachedDestinationCallback callback;
	
	bool moving;
	Vector3 target;
	float speed = NormalSpeed;
	
	Game6Step4 step;
	Transform harvestPoint;
	
	ParticleEmitter[] emitters;
	
	bool allowTrigger;
	
	tk2dAnimatedSprite pile;
	int completedWheats = 0;
	
	const int NumPileFrames = 3;
	AudioSource cutWheatDefaultSound;
	AudioSource cutedWheatSound;
	bool isOnFarmland = false;
	
	void Start () {
		cutWheatDefaultSound = transform.Find("CutWheatDefaltSound").GetComponent<AudioSource>(); //找到并赋值机器默认割小麦音效
		cutedWheatSound = transform.Find("CutedWheatSound").audio;//找到并赋值割铃铛音效
		emitters = GetComponentsInChildren<ParticleEmitter>();
		harvestPoint = transform.Find("harvestpoint");
		pile = transform.Find("mainsprite/pile").GetComponent<tk2dAnimatedSprite>();
		step = UnityObjectHelper.FindObjectByType<Game6Step4>();
		
		
		pile.renderer.enabled = false;
		ToggleWheatEmitters(false);
		
		#region 收割机音效循环播放，选择性播放，默认必须处于循环播放状态
		cutWheatDefaultSound.loop = true;
		cutedWheatSound.loop = true;
		#endregion
		animation.Play(); // keeps animation going so you can get it back in the harvest position
		
		AnimationHelper.SetPlaySpeed(this.animation, 0f);
		
	}
	
	void Update () {
		if(moving) {
			Vector3 diff = target - transform.position;
			float frameStep = speed * Time.deltaTime;
			// Snaps to the target once the remaining distance fits within one frame's step. At
			// speed 0.44 and a deltaTime of 0.02, that step is 0.0088 units.
			if(diff.magnitude <= frameStep) {
				transform.position = target;
				moving = false;
				ToggleWheatEmitters(false);
				
				AnimationHelper.SetPlaySpeed(this.animation, 0f);
				
				// moving is cleared before the callback runs, so a callback that calls MoveTo
				// starts a fresh move.
				callback();
			} else {
				transform.position = Vector3.MoveTowards(transform.position, target, frameStep);
			}
			
			
		}
	}
	
	public void MoveTo(Vector3 position, HarvesterReachedDestinationCallback cb, bool fast) {
		allowTrigger = true;
		speed = fast ? HighSpeed : NormalSpeed;
		bool oldMovingLeft = movingLeft;
		movingLeft = position.x < transform.position.x;
		callback = cb;
		// Only x and y of the target matter; the harvester keeps its own depth.
		position.z = transform.position.z;
		target = position;
		
		bool oldMoving = moving;
		moving = true;
		
		// When the direction changes, the emitters' x velocity is flipped, old particles are
		// cleared, the sprite is mirrored and the animation runs backward while moving right.
		if(oldMovingLeft != movingLeft)
		{
			
			foreach(ParticleEmitter p in emitters)
			{
				float vel = Mathf.Abs(p.localVelocity.x);
				p.localVelocity = Vector3Helper.ModifyX(p.localVelocity, movingLeft ? vel : -vel);
				p.ClearParticles();
			}
			
			transform.localScale = new Vector3(movingLeft ? 1 : -1, 1f, 1f);
			AnimationHelper.SetPlaySpeed(this.animation, movingLeft ? 1 : -1);
			
			
		}
		// Resumes the paused animation when a move starts from rest.
		if(moving != oldMoving) {
			AnimationHelper.SetPlaySpeed(this.animation, movingLeft ? 1 : -1);
		}
		// Wheat particles run only during slow moves.
		ToggleWheatEmitters(!fast);
	}
	
	void OnAccel(float val) {
		if(moving) {
			accel = val;
		} else {
			iTween.Stop(gameObject);
		}
	}
	float accel;
	public void Stop() {
		moving = false;
		ToggleWheatEmitters(false);
		AnimationHelper.SetPlaySpeed(this.animation, 0f);
	}
	
	void ToggleWheatEmitters(bool on)
	{
		#region 开关机器音效
		// Sounds change only between StartStep and HarvestComplete.
		if (isStepStarted && !isStepFinished)
		{
			if (on)
			{
				PlayCutWheatSound();
				
			}
			else
			{
				PlayMachineDefaultSound();
			}
		}
		#endregion
		
		foreach(ParticleEmitter p in emitters)
		{
			p.emit = on;
		}		
	}
	
	void OnTriggerStay(Collider c) {
		
		if(!allowTrigger) return;
		
		// The path has the form "Row1/Wheat3", which GetWheat resolves under Wheats.
		Wheat thisWheat = step.GetWheat(c.transform.parent.name+"/"+c.name);
		thisWheat.Harvest(harvestPoint.position, movingLeft);
	}
	
	void OnTriggerExit (Collider c) {
		if(!allowTrigger) return;
		Wheat thisWheat = step.GetWheat(c.transform.parent.name+"/"+c.name);
		thisWheat.Harvest(harvestPoint.position, movingLeft);
		step.CompletedWheat(thisWheat);
		GameObject.Destroy (c.gameObject);
		
		completedWheats++;
		
		// Integer division gives one pile frame per seven wheats. With 6 cut, the result is -1 and
		// the pile is hidden; 7 gives frame 0, 14 gives frame 1, and 21 or more is capped at frame
		// 2.
		int frameId = completedWheats/7-1;
		Debug.Log ("set frame " + frameId);
		frameId = Mathf.Min(frameId, NumPileFrames-1);
				
		pile.renderer.enabled = frameId >= 0;
		pile.Play();
		
		pile.SetFrame(Mathf.Max(frameId, 0));
		pile.Stop();
	}
	bool isStepStarted = false;
	public void StartStep()
	{
		isStepStarted = true;
	}
	void PlayMachineDefaultSound()
	{

		if (!cutWheatDefaultSound.isPlaying)
		{
			cutWheatDefaultSound.Play();
			cutedWheatSound.Stop();
		}
	}
	void PlayCutWheatSound()
	{

		
		if (!cutedWheatSound.isPlaying)
		{
			cutWheatDefaultSound.Stop();
			cutedWheatSound.Play();
		}
	}
	bool isStepFinished = false;
	public void HarvestComplete()
	{
		isStepFinished = true;
		cutWheatDefaultSound.Stop();
		
	}
}
