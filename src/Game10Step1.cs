/*
 * Runs a tool-sorting step. StartStep drops every child of "Tools" at a random child of
 * "DropPlaces" and lets physics take over. Each GardenTool that reaches its target calls
 * ToolPlacedTo, which shows stars and plays a sound there. When the number placed reaches the tool
 * count, the doors close after one second, with the sound first and the animation 0.2 seconds
 * later. GameStepManager is told the step is complete at 2.1 seconds, after the close animation
 * has started.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game10Step1 : MonoBehaviour {
	private List<GameObject> tools;
	private List<GameObject> dropPlaces;
	private int toolsPlaced = 0;
	private ParticleEmitter starEmiter;
	private AudioSource soundstar;
	private AudioSource soundfall;
	private AudioSource soundclose;
	private Animation doors;
	private GameObject toolToDrop;
	
	// Use this for initialization
	void Start () {
		starEmiter = transform.Find("StarEmiter").GetComponent<ParticleEmitter>();
		tools = GetChildsFrom("Tools");
		dropPlaces = GetChildsFrom("DropPlaces");
		doors = transform.Find("Doors").GetComponent<Animation>();
		// Doors start held at the beginning of their animation, so they appear open until
		// PlayCloseAnimation runs.
		AnimationHelper.SetToPercentage(doors, 0);
		soundclose = transform.Find("soundclose").GetComponent<AudioSource>();
		soundfall = transform.Find("soundfall").GetComponent<AudioSource>();
		soundstar = GameObject.Find("soundstar").GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		DropTools();
	}
	
	/// <summary>
	/// Returns only the direct children of the named child, in transform order.
	/// </summary>
	List<GameObject> GetChildsFrom(string parentObjectName) {
		List<GameObject> children = new List<GameObject>();
		
		var objectTransform = transform.FindChild(parentObjectName).transform ;
		foreach(Transform child in objectTransform)
		{
			children.Add (child.gameObject);
		}
				
		return children;
	}
	
	void DropTools() {
		int i=0;
		foreach (var tool in tools) {
			// BetterRandomInt includes its upper bound, so Count - 1 keeps the index inside the list.
			int dropPlaceIndex = Mathf2.BetterRandomInt(0, dropPlaces.Count - 1);
			float xPos = dropPlaces[dropPlaceIndex].transform.position.x;
			// Each tool goes 0.35 higher than the one before, so tools that pick the same drop
			// place do not overlap. For example, the third tool (i = 2) sits 0.7 above its place.
			float yPos = dropPlaces[dropPlaceIndex].transform.position.y + (i * 0.35f);
			Vector3 position = new Vector3(xPos, yPos, tool.transform.position.z);
			
			Debug.Log(position);
			tool.transform.position = position;
			tool.rigidbody.isKinematic = false;
			tool.rigidbody.useGravity = true;
			i++;
		}
		
		soundfall.audio.Play();
	}
	
	public void ToolPlacedTo(Vector3 position) {
		toolsPlaced++;
		ShowStars(position);
		soundstar.audio.Play();
		// Counts calls, not distinct tools. The list itself is not shortened when a placed tool
		// destroys itself.
		if (toolsPlaced >= tools.Count) {
			Invoke("CloseDoors", 1f);
			Invoke("EndStep", 2.1f);
		}
		
	}
	
	void CloseDoors() {
		soundclose.audio.Play();
		Invoke("PlayCloseAnimation",0.2f);
	}
	
	void PlayCloseAnimation() {
		doors.animation.Play();
	}
	
	void ShowStars(Vector3 position) {
		// Keeps the emitter's own depth and moves it only in x and y to the placed tool.
		position.z = starEmiter.transform.position.z;
		starEmiter.transform.position = position;
		starEmiter.Emit();
	}
	
	void EndStep() {
		var stepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;		
		stepManager.StepComplete();
	}
	

}
