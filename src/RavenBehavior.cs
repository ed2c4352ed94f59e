/*
 * Drives one raven. It winks on a repeating timer; a tap makes it scream, drop any corn in its
 * mouth, report to Game5Step2 and fly to a random x between two preset points on its side. Ravens
 * with canFlyIn ignore taps at first. After Game5Step2.StartStep calls SetRavenFlyInTime, FlyIn
 * tweens the bird to ravenFlyInPos after a random delay. On arrival it pecks, and 0.6 s later it
 * makes the SpecialCornBehavior with a matching id fall and starts accepting taps.
 */
using UnityEngine;

public class RavenBehavior : MonoBehaviour {
	public enum Direction{
		Left,Right
	}
	public Direction flyDirection;
	private Vector3 ravenPos1;
	private Vector3 ravenPos2;
	private Vector3 ravenPos3;
	private Vector3 ravenPos4;
	private Vector3 cornPos;
	public Transform ravenFlyInPos;
	private bool isTouched = false;
	public bool hasCornInMouth = false;
	public GameObject corn;
	public float winkInterval;
	private AreaSparkle sparkle;
	public bool canFlyIn;
	private tk2dAnimatedSprite wink;
	private tk2dAnimatedSprite fly;
	private tk2dAnimatedSprite pek;
	private tk2dSprite scream;
	public int ravenId;
	private bool hasFliedIn = false;
	private Game5Step2 chaseRavenManager;
	private AudioSource soundScream;
	private AudioSource soundFlyAway;
	private AudioSource soundFlyIn;
	private AudioSource soundPek;
	private float flyPosX;


	// Use this for initialization
	void Start () {
		chaseRavenManager = FindObjectOfType( typeof(Game5Step2) ) as Game5Step2;
		sparkle = transform.GetComponentInChildren<AreaSparkle>();
		ravenPos1 = GameObject.Find("RavenFlyPos1").transform.position;
		ravenPos2 = GameObject.Find("RavenFlyPos2").transform.position;
		ravenPos3 = GameObject.Find("RavenFlyPos3").transform.position;
		ravenPos4 = GameObject.Find("RavenFlyPos4").transform.position;
		corn = transform.FindChild("Corn").gameObject;
		wink = transform.FindChild("wink").GetComponent<tk2dAnimatedSprite>();
		fly = transform.FindChild("fly").GetComponent<tk2dAnimatedSprite>();
		scream = transform.FindChild("scream").GetComponent<tk2dSprite>();
		pek = transform.FindChild("pek").GetComponent<tk2dAnimatedSprite>();
		soundScream = transform.FindChild("SoundScream").audio;
		soundFlyAway = transform.FindChild("SoundFlyAway").audio;
		soundFlyIn = transform.FindChild("SoundFlyIn").audio;
		soundPek = transform.FindChild("SoundPek").audio;
		// The first wink plays 3 s after start, then every winkInterval seconds until a tap
		// cancels it.
		InvokeRepeating("RavenWink",3,winkInterval);
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnTouch(UnityInputDetectorTouch touch) { 
		// isTouched lets a tap be handled only once, so further taps during the fly-away are
		// ignored.
		if (!isTouched) { 
			// A raven without canFlyIn reacts at once. One with it reacts only after
			// RavenPickupCorn sets hasFliedIn, so taps during its flight or peck do nothing.
			if(!canFlyIn){
				CancelInvoke("RavenWink");
				sparkle.Sparkle();
				RavenScream();
				// The half-second delay keeps the scream sprite on screen before the fly sprite
				// replaces it.
				Invoke("RavenFlyAway",0.5f);
				isTouched = true;	
			}
			else{
				if(hasFliedIn){
					CancelInvoke("RavenWink");
					sparkle.Sparkle();
					RavenScream();
					Invoke("RavenFlyAway",0.5f);
					isTouched = true;	
				}
			}
		}
	}


	private void RavenFlyAway(){
		soundFlyAway.Play();
		// The report is made as the flight starts, so Game5Step2 counts down before the bird
		// leaves the screen.
		chaseRavenManager.ReduceRavenCount();
		scream.renderer.enabled = false;
		fly.renderer.enabled = true;
		fly.Play();
		if(flyDirection == Direction.Left){
			// Left-flying ravens pick an x between points 1 and 2, right-flying ones between
			// points 3 and 4. The y value always comes from point 1, and z stays unchanged.
			flyPosX = Random.Range(ravenPos1.x, ravenPos2.x);
		}else{
			flyPosX = Random.Range(ravenPos3.x, ravenPos4.x);
		}
		Vector3 flyAwayPosition = new Vector3(flyPosX, ravenPos1.y, transform.position.z);
		iTween.MoveTo(transform.gameObject,flyAwayPosition,4);
	}
	private void RavenWink(){
		wink.Play();
	}
	private void RavenScream(){
		soundScream.Play();
		wink.renderer.enabled = false;
		scream.renderer.enabled = true;		
		if(hasCornInMouth){
			DropCorn();
		}
	}
	private void DropCorn(){
		// Reparenting stops the corn from following the raven. Gravity is switched on through its
		// Rigidbody, so the corn must have one.
		corn.transform.parent = transform.parent;
		corn.GetComponentInChildren<tk2dSprite>().renderer.enabled = true;
		corn.rigidbody.useGravity = true;
	}

	public void SetRavenFlyInTime(){
		if(canFlyIn){
			float minTime = 1f;
			float maxTime = 5f;
			// The float overload of Random.Range gives a delay between 1 and 5 s.
			float flyInTime = Random.Range(minTime,maxTime);
			Invoke("FlyIn",flyInTime);
		}
	}

	public void FlyIn(){
		// Once RavenPickupCorn has set hasFliedIn, a later FlyIn call does nothing.
		if(!hasFliedIn){
			soundFlyIn.Play();
			wink.renderer.enabled = false;
			fly.renderer.enabled = true;
			fly.Play();
			// When the 1.2 s ease-out move ends, oncomplete calls RavenStopOnGardrail on this
			// object.
			iTween.MoveTo(transform.gameObject, iTween.Hash("position", ravenFlyInPos.position,"time", 1.2f,"easetype", iTween.EaseType.easeOutQuad,"oncomplete","RavenStopOnGardrail","oncompletetarget",gameObject));
		}
	}

	private void RavenStopOnGardrail(){
		RavenPek();
		fly.renderer.enabled = false;
	}

	private void CallSpecialCornFall(){
		SpecialCornBehavior[] specialCorns = FindObjectsOfType( typeof(SpecialCornBehavior) ) as SpecialCornBehavior[];
		foreach(SpecialCornBehavior corn in specialCorns){
			// Ravens are paired with special corns by equal ids, and every corn that matches
			// falls.
			if(corn.specialCornId == ravenId){
				corn.CornFall();
			}
		}
	}

	private void RavenPek(){
		soundFlyIn.Stop();
		soundPek.Play();
		pek.renderer.enabled = true;
		pek.Play();
		float pekCornTime = 0.6f;
		Invoke("RavenPickupCorn",pekCornTime);
	}

	private void RavenPickupCorn(){
		soundPek.Stop();
		hasFliedIn = true;
		wink.renderer.enabled = true;
		pek.renderer.enabled = false;
		CallSpecialCornFall();
	}
}
