/*
 * A planting spot for a dragged seed. Start finds the Game4Step2 step, the sounds and the
 * dirt-pile children, and makes the dirt transparent. When a seed enters the trigger, the drop
 * sound plays, both colliders are disabled and dragging stops. Stars then jump above the seedling,
 * the step fades the dirt in and is told the seed is planted. 0.7 s later the seedling animation
 * and grow sound start, and 0.9 s after that small stars appear above it.
 */
using UnityEngine;
using System.Collections.Generic;

public class seedtarget : MonoBehaviour {

	public GameObject dirtpile;
	public GameObject seedling;
	
	List<GameObject> dirts;
	
	Vector3 starEmiterPosition;
	
	Game4Step2 step;
	
	private Transform dropPlace;
	
	private AudioSource growSound;
	
	private AudioSource dropSound;
	
	private PandaHand pandaHand;

	// Use this for initialization
	void Start () {
		step = FindObjectOfType(typeof(Game4Step2)) as Game4Step2;
		
		pandaHand = FindObjectOfType(typeof(PandaHand)) as PandaHand;
		
		growSound = GameObject.Find("sound02").GetComponent<AudioSource>();
		dropSound = GameObject.Find("sound12").GetComponent<AudioSource>();
		
		dropPlace = transform.Find("dropPlace");
		
		dirts = GetChildsFrom(dirtpile);
		
		HideDirtPile();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	List<GameObject> GetChildsFrom (GameObject parentObject) {
		List<GameObject> dirtList = new List<GameObject>();
		
		Transform children = parentObject.transform;
		
		foreach (Transform child in children) {			
			dirtList.Add(child.gameObject);
		}
		
		return dirtList;
	}

	void OnTriggerEnter(Collider other) {
		Debug.Log("Seed collided -------------");
		
		GameObject.Find ("sound12").GetComponent<AudioSource> ().audio.Play ();
		// Disabling the seed's collider and this trigger keeps a second contact from planting
		// again.
		other.collider.enabled = false;
		
		other.GetComponent<Drag>().StopDragging();
		
		collider.enabled = false;
		
		Vector3 pos = seedling.transform.position;
		// Jumping stars start 0.04 units above the seedling; the later small stars appear at 0.08.
		pos.y += 0.04f;
		
		step.EmitJumpingStars (pos);
		
		ShowDirtPile ();
		
		Invoke("GrowSeedling", 0.7f);
		
		step.SeedPlanted();
	}
	
	void ShowDirtPile () {
		step.FadeInDirts (dirtpile);
	}
	
	void HideDirtPile() {
		// The zero alpha keeps each dirt invisible until the step fades the pile in.
		Color hideColor = new Color(255, 255, 255, 0);
		
		foreach (GameObject g in dirts) {
			g.GetComponent<tk2dPropertyAnimator>().color = hideColor;
		}
	}
	
	void GrowSeedling () {
		seedling.animation.Play();
		
		growSound.audio.Play();
		Invoke("EmitLittleStars", 0.9f);
	}
	
	void EmitLittleStars() {
		Vector3 seedlingPos = seedling.transform.position;
		seedlingPos.y += 0.08f;
		
		step.EmitStars(seedlingPos);
	}
	
	public void FadeoutDirts() {
		// Plays each dirt's default animation; nothing in this class calls it.
		foreach (GameObject d in dirts) {
			d.animation.Play();
		}
	}
}
