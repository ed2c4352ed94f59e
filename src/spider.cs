/*
 * Runs one spider that drops in on a web, hangs for five seconds and can be tapped away.
 * InvokeSpider schedules RunSpider, which plays a random colour animation and the drop animation
 * from its start. While alive, the spider's y follows the camera. After five seconds it is marked
 * dead and the drop jumps to 80%. A spider that is still active then waits spawntime seconds
 * before Reposition and a new run. A tap calls Kill, which hides it and ends all of this.
 */
using UnityEngine;

public class spider : MonoBehaviour 
{
	Animation drop;
	tk2dAnimatedSprite anim;
	tk2dAnimatedSprite smoke;
	ParticleEmitter stars;
	
	GameObject web;
	bool dead = true;
	bool active;
	float timer;
	float lifetimer;
	int spawntime;
	
	void Start () 
	{
		anim = transform.Find("sprite").GetComponent<tk2dAnimatedSprite>();
		anim.renderer.enabled = false;
		anim.Stop();
		web = transform.Find("web").gameObject;
		web.renderer.enabled = false;
		stars = GetComponentInChildren<ParticleEmitter>();
		stars.emit = false;
		drop = GetComponent<Animation>();
	}
	
	void LoopAnimation()
	{
		if (!dead)
		{
			// Restarts the drop from its midpoint only while the spider is alive.
			AnimationHelper.SetToPercentageAndPlay(drop, 0.5f);
		}
	}
	
	void ChangeColor ()
	{
		int randomcolor = Mathf2.BetterRandomInt(1, 6);
		switch(randomcolor)
		{ 
		case 1:
			anim.Play("Normal");
			break;
		case 2: 
			anim.Play("Red");
			break;
		case 3: 
			anim.Play("Blue");
			break;
		case 4:
			anim.Play("Purple");
			break;
		case 5:
			anim.Play("Yellow");
			break;
		case 6:
			anim.Play("Bow");
			break;			
		}
	}
	
	public void InvokeSpider(float delay)
	{
		Invoke("RunSpider", delay);
	}
	
	void RunSpider()
	{
		ChangeColor();
		drop = GetComponent<Animation>();
		active = true;
		spawntime = Mathf2.BetterRandomInt(2, 4);
		lifetimer = 0;
		dead = false;
		collider.enabled = true;
		AnimationHelper.SetToPercentage(drop, 0f);
		anim.Play();
		drop.Play();
		anim.renderer.enabled = true;
		web.renderer.enabled = true;
	}
	
	void Update () 
	{
		// Only a spider that timed out is both active and dead. Kill clears active, so a tapped
		// spider is not run again.
		if (active && dead)
		{
			timer += Time.deltaTime;
			if (timer >= spawntime)
			{
				Reposition();
				RunSpider();
				timer = 0f;
			}
		}
		
		if (active && !dead)
		{
			Vector3 newpos = transform.position;
			newpos.y = Camera.main.transform.position.y;
			transform.position = newpos;
			lifetimer += Time.deltaTime;
			if (lifetimer >= 5f)
			{
				dead = true;
				AnimationHelper.SetToPercentageAndPlay(drop, 0.8f);
				lifetimer = 0f;
			}
		}
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		if (!dead)
		{
			Kill ();
		}
	}
	
	void Kill ()
	{
		stars.Emit();
		dead = true;
		GameObject sound = transform.Find("deathsound").GetComponent<AudioSource>().gameObject;
		sound.audio.Play();
		anim.Stop();
		anim.renderer.enabled = false;
		web.renderer.enabled = false;
		collider.enabled = false;
		active = false;
	}
	
	void SetSpiderColliderActive()
	{
		collider.enabled = true;
	}

	void SetSpiderColliderInactive()
	{
		collider.enabled = false;
	}
	
	void Reposition()
	{
		Vector3 camerapos = Camera.main.transform.position;
		Vector3 thisspiderpos = transform.position;
		int randomnumber = Mathf2.BetterRandomInt(1, 5);
		float distrange = randomnumber * 0.2f;
		// The spider moves toward the camera's x by 0.2 for each unit of the random number, and
		// may end up past it.
		if (thisspiderpos.x >= camerapos.x)
		{
			thisspiderpos.x += -distrange;
		}
		else
		{
			thisspiderpos.x += distrange;
		}
		transform.position = thisspiderpos;
	}
}
