/*
 * Runs the watering stage. Start caches the jug, the manager and every SeedContainer below this
 * object, and turns their colliders on. PrepareStep sets each container to the manager's fruit
 * type at its first-completed animation position, shows the jug in the hand and enables the jug's
 * area collider 1.5 s later. Each call to WateredContainer checks every container, and once all
 * report watered the jug is moved out and, after two 2 s delays, the manager is told the step is
 * complete.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game1Step4 : MonoBehaviour
{
	
	public PandaHand hand;
	private enum GameState { NotRunning, Running, Complited };
	GameState state;
	Transform jug;
	GameStepManager manager;
	List<SeedContainer> containerList = new List<SeedContainer>();
	
	void Start()
	{
		jug = transform.Find("jug");
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		// This replaces the list from the field initializer; the set of containers is fixed here,
		// so containers added later are not checked.
		containerList = new List<SeedContainer>(GetComponentsInChildren<SeedContainer>());
		EnableContainerColliders();
	}
	

	void PrepareStep()
	{
		PrepareFruitType();
		
		hand.Show(jug.gameObject);
		Invoke("TurnJugAreaColliderOn", 1.5f);
	}
	
	void PrepareFruitType()
	{
		FruitType type = manager.fruitType;
		foreach(SeedContainer container in containerList) {
			// This looks up the SeedContainer again on its own object, so it is the same component
			// as container.
			SeedContainer seedContainer = container.GetComponent(typeof(SeedContainer)) as SeedContainer;
			seedContainer.SetType(type, true);
			seedContainer.SetAnimationPositionFirstComplited();
		}
	}
	
	void StartStep()
	{
		state = GameState.Running;
	}
	
	void Update ()
	{
	}
	
	void TurnJugAreaColliderOn()
	{
		jug.GetComponent<WateringJug>().TurnOnTheAreaCollider();
	}
	
	public void WateredContainer()
	{
		if (AllContainersWatered()) {
			Invoke("FinishStep", 2f);
		}
	}
	
	bool AllContainersWatered()
	{
		foreach(SeedContainer ct in containerList) {
			// Returns false at the first unwatered container; an empty list counts as all watered.
			if (!ct.IsPlantWatered()) return false;
		}
		return true;
	}
	
	void FinishStep()
	{
		// WateringJug.MoveTo tweens over 2 s, which matches the 2 s wait before ToNextStep.
		jug.GetComponent<WateringJug>().MoveTo(transform.Find("jugoutposition").position);
		Invoke("ToNextStep", 2f);
	}
	
	void ToNextStep()
	{
		jug.collider.enabled = false;
		state = GameState.Complited;
		manager.StepComplete();
	}
	
	void EnableContainerColliders()
	{
		List<SeedContainer> containers = new List<SeedContainer>(GetComponentsInChildren<SeedContainer>());
		foreach(SeedContainer c in containers) {
			c.gameObject.collider.enabled = true;
		}
	}
}
