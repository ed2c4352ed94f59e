/*
 * Lets the player push a sand pile into the planting hole in three taps. Each tap plays a sound
 * and an animation. Half a second later, the hole's frame moves forward through
 * Game2Step4.FillHole. Update shrinks the pile sprite toward a target that gets smaller with each
 * tap. Once the hole reaches frame 7, it sparkles and the step completes two seconds later.
 */
using UnityEngine;
using P31RestKit;

public class DraggingSandPile : MonoBehaviour {

	bool active = false;
	Game2Step4 step;
	AudioSource coverMudSound;
	int tapCount=0;
	GameObject smallpile;
	Vector3 target;
	
	GameObject sprite;
	bool clicked=false;
	/// <summary>
	/// Hole frame sent to FillHole. It starts at 4, so three taps send 5, 6 and 7.
	/// </summary>
	int count = 4;
	/// <summary>
	/// Target sprite scale. Each tap takes off 0.2, giving 0.8, then 0.6, then 0.4.
	/// </summary>
	Vector3 scale= new Vector3(1.0f,1.0f,1.0f);


	// Use this for initialization
	void Start () {
		
		
		coverMudSound = transform.Find("CoverMudSound").GetComponent< AudioSource >();	
		transform.Find("Particle System").particleEmitter.emit = false;
		step = GameObject.Find("step4").GetComponent<Game2Step4>();
		sprite = transform.Find("sprite").gameObject;
		smallpile = transform.Find("smallpile").gameObject;
		smallpile.renderer.enabled=false;
		smallpile.animation.Stop();
		
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
    {
		
		if(clicked)
		{	
			return;
		}
		
		 clicked=true;
		 scale.x-=0.2f;
		 scale.y-=0.2f;
		 coverMudSound.audio.Play();
		collider.enabled=false;
		smallpile.renderer.enabled=true;
		smallpile.animation.Play();
		Invoke("OnTween",0.5f);
		
		
	}
	
	void OnTween(){
		
		  count ++;
		 tapCount++;
		smallpile.animation.Stop();
		smallpile.renderer.enabled=false;
		step.FillHole(count);
		collider.enabled=true;
		
		 Debug.Log(tapCount);
		// Touch is re-enabled after the first and second tweens only. The third tap leaves clicked
		// true, so the pile ignores further touches.
		if(tapCount<=2)
		{
			clicked=false;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		Vector3 spriteScale = sprite.transform.localScale;
		
		
        // Shrinks by 0.02 per frame until the sprite drops just below the target. For example,
        // with a target of 0.8 it stops at about 0.78. After the third tap (target 0.4) it passes
        // 0.55 and is hidden.
        if(scale.x <= spriteScale.x)
		{
		
			
        spriteScale.x -=0.02f;
		spriteScale.y -=0.02f;
		
		
		}
		
		
		sprite.transform.localScale= spriteScale;
		
		
		if(spriteScale.x <= 0.55f)
		{
			sprite.renderer.enabled=false;	
		}
		
			if(count >= 7)
		{
			
			
			GameObject.Find("Step3Sparkle").GetComponent<AreaSparkle>().Sparkle(); 
			Invoke ("ToNextStep", 2.0f);
			// Resetting count keeps the sparkle and ToNextStep from firing again on every
			// following frame.
			count = 0;
			
		}
		
			
		
		
	}
	
	void ToNextStep() {
		var stepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;		
		stepManager.StepComplete();
	}
	
	
}
