/*
 * Runs the ripening stage. Start gives every sun-ray renderer the shared sunMaterial, and
 * PrepareStep sets each SeedContainer below this object to the manager's fruit type with its
 * animation at the end. The public ContainerRipened finishes the step only while Running and only
 * when each container reports IsRipe, then reports StepComplete 2 s later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game1Step5 : MonoBehaviour
{
	public Camera stepCamera;
	DragRotate rotater;
	float percentageRotated;
	GameObject sun;
	int rippedBerries;
	private enum GameState { NotRunning, Running, Complited };
	GameState state;
	GameStepManager manager;
	List<Transform> berries;
	private int maxAmountOfUnripeBerries = 3;
	public Material sunMaterial;
	SeedContainer[] containers;
	
	AudioSource colorChangeSound;
	
	
	// Use this for initialization
	void Start()
	{
		sun = transform.Find("sun").gameObject;
		Renderer[] rays = sun.transform.Find("sunrays").GetComponentsInChildren<Renderer>();
		
		colorChangeSound = GameObject.Find("sound15").GetComponent<AudioSource>();
		
		// hack for using tk sprites with other type material
		foreach(Renderer ray in rays) {
			Material rayMaterial = ray.sharedMaterial;
			ray.sharedMaterial = sunMaterial;
			sunMaterial.mainTexture = rayMaterial.mainTexture;
		}
		
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		berries = new List<Transform>();
	}
	
	void PrepareStep()
	{
		PrepareFruitType();
	}
	
	
	void StartStep()
	{
		state = GameState.Running;
	}
	
	void Update ()
	{
	}
	
	void PrepareFruitType()
	{
		FruitType type = manager.fruitType;
		containers = GetComponentsInChildren<SeedContainer>();
		
		foreach(SeedContainer c in containers) {
			c.SetType(type, true);
			c.SetAnimationPositionToEnd();
		}
	}

	public void ContainerRipened()
	{
		// Calls before StartStep or after FinishStep are ignored, so the finish is scheduled at
		// most once.
		if (state != GameState.Running) return;
		
		Debug.Log("===========");
		foreach(SeedContainer container in containers) {
			Debug.Log("Container ripe "+container.IsRipe());
			// Returns at the first unripe container; with an empty array the step finishes at
			// once.
			if (!container.IsRipe()) return;
		}

		FinishStep();
	}

	void FinishStep()
	{
		// Setting Complited before the delay makes later ContainerRipened calls return early.
		state = GameState.Complited;
		Invoke("ToNextStep", 2f);
	}
		
	void ToNextStep()
	{
		manager.StepComplete();
	}
}
