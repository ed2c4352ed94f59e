/*
 * Makes a fruit piece draggable toward the pointer through physics and reports its fate to the
 * single EndSequenceBasket. Start registers the piece, locks its z movement and rotation and keeps
 * it kinematic until a touch or StartDrag begins a drag. While dragging, FixedUpdate steers its
 * velocity toward the pointer. On release the piece is marked picked and its input detector is
 * turned off. Update reports it to the basket if it drops below the bottom of the view.
 */
using UnityEngine;



[RequireComponent( typeof( Rigidbody ) )]

public class EndSequenceFruitPiece : MonoBehaviour



{

	private bool dragging;



	private EndSequenceBasket basket;

	private bool picked;

	private UnityInputDetectorBehaviour detector;

	private AudioSource pickFruitSound;

	private bool initialized;

	private bool dragOnStart;

	



	private float fallDepth = 2f;

	private float maxPower = 3f;

	public bool freezeAllRotation;



	private bool updateCollider = true;

	private bool dropped;

	private bool wasDragged;



	// Use this for initialization

	private void Start ()

	{

		detector = gameObject.AddComponent<UnityInputDetectorBehaviour>();

		

		basket = FindObjectOfType( typeof( EndSequenceBasket ) ) as EndSequenceBasket;

		basket.RegisterFruitPiece( this );

		pickFruitSound = GameObject.Find( "PickFruitSound" ).GetComponent< AudioSource >();



		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

		rigidbody.isKinematic = true;

		initialized = true;

		if ( dragOnStart ) {

			StartDrag ();

		}

	}



	public void StartDrag() {

		// A StartDrag that comes before Start is stored and replayed at the end of Start.
		if ( !initialized ) {

			dragOnStart = true;

			return;

		}



		// Reuses the touch handler with a null touch.
		OnTouch( null );

	}



	public void StopDrag() {

		dragging = false;

	}



	

	private void Update () {

		if ( wasDragged && !dragging && Camera.mainCamera != null ) {

			Vector3 zeroViewportPoint = Camera.mainCamera.ViewportToWorldPoint( Vector3.zero );



			if ( transform.position.y < zeroViewportPoint.y ) {

				basket.FruitPieceFell( this );

			}

		}

	}

	private void FixedUpdate() {

		if ( dragging ) {

			Vector3 toWorld = Camera.mainCamera.ScreenToWorldPoint( Input.mousePosition );

			toWorld.z = 0;

			Vector3 myPos = collider.bounds.center;

			myPos.z = 0;

			Vector3 delta = toWorld - myPos;

			// Gives the speed needed to close the gap in one physics step, capped at maxPower; for
			// example, a 0.1 gap with deltaTime 0.02 gives 5, which is capped to 3.
			delta *= 1 / Time.deltaTime;

			

			float mag = delta.magnitude;

			

		

			delta.Normalize();



			delta *= Mathf.Min( mag, maxPower );

			rigidbody.velocity = delta;



		}



	}

	

	private void OnTouch( UnityInputDetectorTouch touch ) {

		// Once released, picked stays true, so each piece can be dragged only once.
		if ( !enabled || picked ) {

			return;

		}

		wasDragged = true;



		pickFruitSound.Play();

		

		dragging = true;



		//start drag 

		

		

		//move the piece to the same z-pos as the basket.

		Vector3 pos = transform.position;

		// With z position frozen, this is the only way the piece reaches the basket's depth and
		// its trigger.
		pos.z = basket.transform.position.z;

		transform.position = pos;



		rigidbody.isKinematic = false;

	}



	private void OnTouchReleaseAnywhere( UnityInputDetectorTouch touch ) {

		if ( !enabled ) {

			return;



		}

		if ( dragging ) {

			//end drag

			detector.enabled = false;



			if ( !freezeAllRotation ) {

				// Replacing the constraints also removes the locks on z position and z rotation,
				// so the piece can spin in the view plane.
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationX |	RigidbodyConstraints.FreezeRotationY;

			}

			dragging = false;

			picked = true;

		}

	}



	private void OnCollisionEnter ( Collision collision ) {

		

		if ( basket.IsPieceRemaining( this ) ) {

			EndSequenceFruitPiece otherPiece = collision.collider.GetComponent< EndSequenceFruitPiece >();



			// A loose piece that touches one already in the basket counts as entering the basket
			// itself; touching anything that is not a piece does not.
			if ( otherPiece != null && !basket.IsPieceRemaining( otherPiece ) ) {

				// Passes its own collider so the basket handles it exactly like an entry into its
				// trigger.
				basket.SendMessage( "OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver );

			}

		}

	}

	

	public bool IsBeingDragged()

	{

		return dragging;

	}

}
