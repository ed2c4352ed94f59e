/*
 * Lets a minigame scene run on its own. When no GameStepManager exists, Awake creates a persistent
 * one with the inspector's fruit and animal and adds the end sequence. Start then resets it and
 * either forces startAtStep or completes the first step. When a manager already exists, the tester
 * destroys itself.
 */
using UnityEngine;

public class MiniGameTester : MonoBehaviour {
	
	private GameStepManager manager;
	
	public GameStepInfo startAtStep;
	
	public FruitType fruitType;
	public AnimalType animalType;
	
	private bool active = false;
	
	private void Awake(){
		// Only the first tester found survives; extras destroy themselves (Destroy is deferred, so
		// each of them still finds the others).
		MiniGameTester[] testers = FindObjectsOfType(typeof(MiniGameTester)) as MiniGameTester[];
		if(testers.Length > 1 && testers[0] != this)
		{
			Destroy(gameObject);
			return;
		}
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		if(manager == null){
			active = true;
			GameObject go = new GameObject();
			DontDestroyOnLoad(go);
			manager = go.AddComponent<GameStepManager>();
			manager.fruitType = fruitType;
			manager.animalType = animalType;
			Application.LoadLevelAdditive("endsequence");
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	private void Start(){
		if(!active)return;
		manager.Reset();
		
		if(startAtStep != null)
		{
			manager.ForceStartStep(startAtStep);
		}
		else
		{
			manager.StepComplete();
		}
	}
	
	private void Update(){
	}
}
