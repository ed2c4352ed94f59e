/*
 * Counts dug soil rows and, two seconds after the sixth, tells the scene's GameStepManager that
 * this step is complete; it also bursts mud particles at a given point.
 */
using UnityEngine;

public class Game4Step1 : MonoBehaviour {
	private int rowsComplited = 0;
	private ParticleEmitter emiter;
	private GameObject mud;
	
	// Use this for initialization
	void Start () {
		Debug.Log("start groundhog game");
		mud = this.transform.Find("Mud").gameObject;
		emiter = mud.GetComponent<ParticleEmitter>(); 
		// With continuous emission off, mud appears only in bursts.
		emiter.emit = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		
	}
	
	public void SoilRowComplited () {
        rowsComplited += 1;
		Debug.Log("rows " + rowsComplited);
		
		// This is an exact match, so calls past six do not schedule EndStep again.
		if (rowsComplited == 6) {
			Invoke("EndStep", 2.0f);
		}
	}
	
	private void EndStep () {
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
	}
	
	public void EmitParticles(bool _emit, Vector3 _position) {
		_position.z = mud.transform.position.z;
		mud.transform.position = _position;
		emiter.Emit();
	}
}
