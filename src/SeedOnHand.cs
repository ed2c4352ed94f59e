/*
 * Drags a seed with the pointer once it is touched. When it then enters a trigger that is not
 * another seed, it hides itself and passes that object to SeedsInHolesStep. Dropping below local y
 * -6 makes it kinematic and calls GiveSeedAgain on the step.
 */
using UnityEngine;

public class SeedOnHand : MonoBehaviour
{
	
	public SeedsInHolesStep step;
	private bool isDragging = false;
	private bool isEnabled = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (isDragging) {
			Vector3 moveTo = Camera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
			moveTo.z = transform.position.z;
			transform.position = moveTo;
		}	
		
		// Checked every frame, so GiveSeedAgain is called again on each frame the seed stays below
		// -6.
		if (gameObject.transform.localPosition.y < -6) {
			gameObject.rigidbody.isKinematic = true;
			step.GiveSeedAgain();
		}
	}
	
	void OnTouch (UnityInputDetectorTouch touch) {
		
		isEnabled = true;
		isDragging = true;
	}		
	
	void OnTriggerEnter (Collider collider) {
		
		
		// Contacts before the first touch are ignored.
		if(!isEnabled)
			return;
		
		if (collider.GetComponent(typeof(SeedOnHand)) != null)
			return;
		
		
		transform.Find("seedsprite").renderer.enabled = false;
		// Disabling this collider stops further triggers, so each seed reaches
		// SeedCollidedToContainer at most once.
		gameObject.collider.enabled = false;
		
		step.SeedCollidedToContainer(collider.gameObject);
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch)
	{
		isDragging = false;
	}
}
