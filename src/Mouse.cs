/*
 * Moves a mouse sprite diagonally, bouncing off colliders named "topbot" and "sides" and facing
 * the other way on side bounces. A touch stops it, plays a smoke animation and hides it.
 */
using UnityEngine;

public class Mouse : MonoBehaviour {
	public float SPEED;
	
	private Game4Step3 step;
	private int direction;
	private Vector3 rotation;
	private Vector3 position;	
	
	private bool dead = false;
	
	private Vector3 movement;
	
	private tk2dAnimatedSprite anim;
	
	// Use this for initialization
	void Start () {
		Move();
		SPEED = (Random.Range(240f, 130f));
		anim = GetComponent<tk2dAnimatedSprite>();
		anim.Play("Run");
		step = GameObject.Find("step3").GetComponent<Game4Step3>();
	}
	
	// Update is called once per frame
	void Update () {
		if (dead) {
			return;
		}
		
		// SPEED divides the step: with movement (1, 1, 0) and SPEED 200, the mouse moves 0.005
		// units on each axis per frame.
		transform.position += movement/SPEED;
	}
	
	void FixedUpdate(){
	}

	void OnTriggerEnter(Collider col) {

		string name = col.name;
		
		if (name == "topbot") {			
			movement.y = -movement.y;
		}
		else if (name == "sides") {
			movement.x = -movement.x;
			
			RotateMouse();
		}
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
        if (!dead) {
		    Kill();
		}
	}
	
	void Kill() {
		dead = true;
		transform.Rotate(new Vector3(0, 0, 0));
		anim.Stop();
		anim.Play("Smoke");
		Invoke("Hide", 0.3f);
	}
	
	public void Move() {
		// The mouse moves right, downward when rand is 1 and upward otherwise.
		int rand = Mathf2.BetterRandomInt(0,1); 
		
		if ( rand == 1) {
			movement = new Vector3(1, -1, 0);
		}else {
		 	movement = new Vector3(1, 1, 0);
		}
		
		transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
	}
	
	void RotateMouse() {
		// This toggles between facing 180° about y and the identity rotation.
		if ( transform.rotation == Quaternion.identity) {
			transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
		}
		else {
			transform.rotation = Quaternion.identity;
		}
	}
	
	void Hide() {
		renderer.enabled = false;
	}
}
