using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A snail on a leaf is dragged toward the finger; leaving the leaf makes it dangle from the finger
/// and drop with gravity when released.
/// </summary>
public class Snail : MonoBehaviour {
	private const float MaxSpeed = 0.3f;
	private const float Acceleration = 0.005f;
	private const float RotationSpeed = 1f;
	private const float MaxDragSpeed = 16.5f;
	private const float DanglingTime = 3f;
	private const float ParticleStartSpeed = 0.03f;
	
	
	private SnailSpot snailSpot;
	private bool dragging;
	private float speed;
	private bool falling;
	private float grabDistance;
	private GameObject rotatingParent;
	/// <summary>
	/// Shared by all snails; when the last one removes itself, the step ends.
	/// </summary>
	private static List<Snail> instances;
	
	private SnailStep manager;
	
	private VectrosityGameObjectLineDrawer drawer;
	private bool isFront;
	
	// Use this for initialization
	void Start () {
		snailSpot = transform.parent.GetComponent<SnailSpot>();
		drawer = GetComponent<VectrosityGameObjectLineDrawer>();
		manager = FindObjectOfType(typeof(SnailStep)) as SnailStep;
		
		if (instances == null) {
			instances = new List<Snail>();
		}
		instances.Add(this);
		
		drawer.StartDrawing();
	}
	
	public bool IsFalling() {
		return falling;
	}
	
	public void Fall() {
		if (falling) return;
		drawer.StopDrawing();
		falling = true;
		// The pivot is placed at the finger so the snail swings around it.
		Vector3 touchPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		touchPos.z = transform.position.z;
		
		rotatingParent = new GameObject();
		rotatingParent.transform.position = touchPos;
		rotatingParent.transform.rotation = transform.rotation;
		
		
		transform.parent = rotatingParent.transform;
		
		Vector3 dist = touchPos - transform.position;
		dist.Normalize();
		float rotZ = 0;
		
		// The side of the finger relative to the snail's right vector sets whether it swings to 0
		// or 180 degrees.
		if (Vector3.Cross(dist, transform.right).z > 0) {
			rotZ = 180;
		}
		iTween.RotateTo(rotatingParent, iTween.Hash("time", DanglingTime, "rotation", new Vector3(0,0,rotZ), "easetype", iTween.EaseType.easeOutElastic));
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 touchPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		touchPos.z = transform.position.z;
		Vector3 dist = touchPos - transform.position;
		
		if (falling) {
			if (rotatingParent != null) {
				touchPos.z = rotatingParent.transform.position.z;
				rotatingParent.transform.position = touchPos;
			}
		}
		else {		
			if (dragging) {			
				// The grab distance is subtracted, so this measures how fast the finger moves
				// away; above MaxDragSpeed the snail lets go.
				float dragSpeed = (dist.magnitude - grabDistance) / Time.deltaTime;
				if (dragSpeed > MaxDragSpeed) {
					dragging = false;
				}
				else if (dist.magnitude > 0.001) {
					dist.z = 0;
					dist.Normalize();
						
					//Kopf richtung Finger
					if (Vector3.Angle(dist, transform.up) < 90)
					{
						transform.up = Vector3.RotateTowards(transform.up, dist, Time.deltaTime * RotationSpeed, RotationSpeed );
					}
					else {
						
						dist *= -1;
						//Kopf richtung Finger
						
						transform.up = Vector3.RotateTowards(transform.up, dist, Time.deltaTime * RotationSpeed, RotationSpeed );
						dist *= -1;
					}
					
						
					// Grows with Time.time, so late in a session speed hits MaxSpeed almost at
					// once.
					speed += Time.time * Acceleration;
					speed = Mathf.Min(speed, MaxSpeed);
					
						
					//Finger abstand
					dist *= grabDistance;
						
					transform.position = Vector3.MoveTowards(transform.position, touchPos - dist, Time.deltaTime * speed);
				}
			}
		}
	}

	void OnTouch(UnityInputDetectorTouch touch) {
		iTween.Stop(gameObject); // cancle any old animations
		// With zero centre of mass the body does not spin about an offset point once gravity is
		// on.
		rigidbody.centerOfMass = Vector3.zero; 
		speed = 0;
		dragging = true;
		
		Vector3 touchPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		touchPos.z = transform.position.z;
		// Kept for the whole drag so the snail keeps the same gap to the finger.
		grabDistance = Vector3.Distance(touchPos, transform.position);
	}
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {		
		if (falling) {
			// YEAH! Sehr wichtig, ohne diese Zeile klebt die Schnecke an den Fingern, 
			// *BEVOR* es GameObject.Destroy(rotatingParent); aufhört, die Schnecke local zur Kameratransform einzufrieren
			// die Zeile muss also sehr früh passieren - VOR dem iTween Abbruch
			
			transform.parent = null;
			// weil die Schneckentransform im Objektbaum an zwei Stellen eingehängt war - muss als rotierendes Kind des rotatingParent - für den Fall der Gravitation aber einzeln an unterschiedlichen Positionen verbleiben, und muss also vom rotatingParent wieder gelöst werden

			// dreht im Zweifelsfall zurück
			// hier gab's bei Update Sometimes einen Error: The object you want to animate has been destroyed. To stop this animation use iTween.StopByName
			try {
				// The pivot may already be gone, so any iTween error here is swallowed.
				iTween.Stop(rotatingParent);
			}
			catch (System.Exception) {
			}
			// Turned off so the falling snail no longer takes touches or sets off leaf triggers.
			collider.enabled = false;
			Destroy(rotatingParent);
			rigidbody.useGravity = true;
			rigidbody.isKinematic = false;
						
			//fadeout

			iTween.ValueTo(gameObject, iTween.Hash("delay", 1f, "from", Color.white, "to", new Color(1f, 1f, 1f, 0), "time", 1f, "oncomplete", "DisableMe", "oncompletetarget", gameObject, "onupdate", "UpdateColor", "onupdatetarget", gameObject));
		}
		else {
			rigidbody.useGravity = false;
		}
		if (dragging) {
			dragging = false;
		}
	}
	
	private void UpdateColor(Color color) {
		drawer.SetColor(color);
	}
	
	/// <summary>
	/// Called by the fade-out; the step ends only after every snail has faded.
	/// </summary>
	private void DisableMe() {
		rigidbody.isKinematic = true;
		instances.Remove(this);
		if (instances.Count == 0) {
			SnailStep manager = FindObjectOfType(typeof(SnailStep)) as SnailStep;
			manager.End();
		}
		Destroy(gameObject);
	}
	
	void OnDestroy() {
		instances.Remove(this);
	}
}
