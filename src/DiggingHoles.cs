/*
 * Lets the player drag this arrow object along a path to dig one row of soil, using a
 * GameObjectDragSequence to judge the drag. A touch hides the arrow and the drawline object and
 * starts the sequence checking. While checking, Update makes the arrow follow the pointer and
 * grows four holes as the drag advances. A failed sequence or a released touch calls Reset, which
 * hides the holes and returns the arrow home. A completed drag calls End, which reports the row to
 * Game4Step1.
 */
using UnityEngine;

public class DiggingHoles : MonoBehaviour {
	public Game4Step1 step;
	public GameObjectDragSequence sequence;
	public GameObject drawline;
	
	private Vector3 arrowhome;
	private bool checking = false;
	private bool done = false;
	
	public GameObject hole0;
	public GameObject hole1;
	public GameObject hole2;
	public GameObject hole3;
	
	/// <summary>
	/// These are the sequence positions at which each hole appears; reaching position 8 shows the
	/// last hole and ends the row.
	/// </summary>
	private int hole0index = 2;
	private int hole1index = 4;
	private int hole2index = 6;
	private int hole3index = 8;
	
	// Use this for initialization
	void Start () {
		Vector3 scale = new Vector3(0.0f, 0.0f, 1.0f);	
		hole0.transform.localScale = scale;
		hole1.transform.localScale = scale;
		hole2.transform.localScale = scale;
		hole3.transform.localScale = scale;
		
		// Reset uses this to put the arrow back where it started.
		arrowhome = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (checking) {
			if (sequence.IsSequenceFailed()) {
				Reset();
			}
			else if (sequence.IsSequenceCompleted()) {
				Debug.Log("step done");
				End();
			}
			else {
				Debug.Log("else");
				
				// move arrow with figure
				Vector3 mousepos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
				mousepos.z = this.transform.position.z;
				this.transform.position = mousepos;	
				
				// IndexOf gives -1 when the current object is not in the list, which shows no
				// hole; at index 5, holes 0 and 1 are shown.
				bool show0 = (sequence.sequence.IndexOf(sequence.GetCurrentGameObject()) >= hole0index);
				bool show1 = (sequence.sequence.IndexOf(sequence.GetCurrentGameObject()) >= hole1index);
				bool show2 = (sequence.sequence.IndexOf(sequence.GetCurrentGameObject()) >= hole2index);
				bool show3 = (sequence.sequence.IndexOf(sequence.GetCurrentGameObject()) >= hole3index);
				
				Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
				if (show0) {
					hole0.transform.localScale = scale;
				}
				if (show1) {
					hole1.transform.localScale = scale;
				}
				if (show2) {
					hole2.transform.localScale = scale;
				}
				if (show3) {
					hole3.transform.localScale = scale;
					End();
				}
			}
		}
	}
	
	void OnTouch(UnityInputDetectorTouch touch) {
		checking = true;
		this.renderer.enabled = false;
		drawline.renderer.enabled = false;
		sequence.StartChecking();
	}
	
	void Reset() {
		checking = false;
		
		Vector3 scale = new Vector3(0.0f, 0.0f, 1.0f);	
		hole0.transform.localScale = scale;
		hole1.transform.localScale = scale;
		hole2.transform.localScale = scale;
		hole3.transform.localScale = scale;	
		this.transform.position = arrowhome;
		
		this.renderer.enabled = true;
		drawline.renderer.enabled = true;
		sequence.StopChecking();
	}
	
	void OnTouchReleaseAnywhere ( UnityInputDetectorTouch touch ) {
		if ( checking ) {
			Reset();
		}
	}

	private void End() {
		// End can be reached twice in one drag, from completion and from the fourth hole; the flag
		// makes the second call return without reporting another row.
		if (!checking) {
			return;
		}
		checking = false;
		sequence.StopChecking();
		step.SoilRowComplited();
	}
}
