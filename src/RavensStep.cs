/*
 * Runs a raven round. PrepareStep collects the child objects under "spawnpositions",
 * "targetpositions" and "birds" and gives each raven a random free spawn and target. StartStep
 * sends every raven out, and each return frees that raven's target. While fewer than
 * maxAttacksTries flights have been started, a returning raven is sent again to a new target.
 * After that, once no raven is out, FinishedStep runs 1.5 s later and reports completion to the
 * GameStepManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class RavensStep : MonoBehaviour {
	private enum GameState { NotRunning, Running, Complited }
	
	public GameObject ravenObject;
	public int maxAttacksTries;
	
	private GameState state;
	private int attacksTries;
	private int birdsOnField;
	private List<GameObject> ravens;
	private List<GameObject> spawnPositions;
	private List<GameObject> targetPositions;
	private List<GameObject> returnPositions;
	
	
	// Use this for initialization
	void Start () {
		ravens = new List<GameObject>();
	}
	
	void PrepareStep(){
		spawnPositions = GetChildObjectsInGameObject("spawnpositions");
		returnPositions = GetChildObjectsInGameObject("spawnpositions");
		targetPositions = GetChildObjectsInGameObject("targetpositions");
		
		ravens = GetChildObjectsInGameObject("birds");
		foreach(GameObject r in ravens){
			GiveRandomStartPosition(r);
			GiveRandomTargetPosition(r);
		}
	}
	
	void StartStep(){
		state = GameState.Running;
		foreach(GameObject r in ravens){
			Raven raven = r.transform.GetComponent<Raven>();
			raven.FlyToTarget();
			attacksTries++;
			birdsOnField++;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	List<GameObject> GetChildObjectsInGameObject(string gameObjectName){
		List<GameObject> children = new List<GameObject>();
		
		Transform parent = transform.Find(gameObjectName);
		// transform.Find must find the named child, or iterating the null result throws.
		foreach(Transform child in parent){
			children.Add(child.gameObject);
		}
		return children;
	}
	
	void GiveRandomStartPosition(GameObject birdie){
		Raven birdieRaven = birdie.transform.GetComponent<Raven>();
		int rIndex;
		bool posIsOccupied = true;
		BirdPosition birdPos;
		// Redraws until a free spot turns up; nothing here frees spawn spots, so "spawnpositions"
		// needs at least one child per raven.
		do{
			rIndex = Mathf2.BetterRandomInt(0, spawnPositions.Count - 1);
			birdPos = spawnPositions[rIndex].transform.GetComponent<BirdPosition>();
			posIsOccupied = birdPos.isOccupied;
		}while(posIsOccupied);
		
		birdPos.isOccupied = true;
		Vector3 pos = spawnPositions[rIndex].transform.position;
		birdieRaven.GiveStartPosition(pos);
	}
	
	void GiveRandomTargetPosition(GameObject birdie){
		Raven birdieRaven = birdie.transform.GetComponent<Raven>();
		int rIndex;
		bool posIsOccupied = true;
		BirdPosition birdPos;
		do{
			rIndex = Mathf2.BetterRandomInt(0, targetPositions.Count - 1);
			birdPos = targetPositions[rIndex].transform.GetComponent<BirdPosition>();
			posIsOccupied = birdPos.isOccupied;
		}while(posIsOccupied);
		
		birdPos.isOccupied = true;
		Vector3 pos = targetPositions[rIndex].transform.position;
		birdieRaven.GiveTargetPosition(pos, rIndex);
	}
	
	public void BirdReturnedToStart(Raven raven, int _targetIndex){
		birdsOnField--;
		BirdPosition birdPos = targetPositions[_targetIndex].transform.GetComponent<BirdPosition>();
		// The target is freed before a new one is drawn, so having as many target spots as ravens
		// is enough.
		birdPos.isOccupied = false;
		if(state != GameState.Running){
			return;
		}
		// Example: three ravens with maxAttacksTries 5 make three flights at start plus two
		// repeats, and the step finishes 1.5 s after the last of those five flights returns.
		if(attacksTries < maxAttacksTries){
			GiveRandomTargetPosition(raven.gameObject);
			raven.FlyToTarget();
			birdsOnField++;
			attacksTries++;
		}else if(birdsOnField < 1){
			Invoke("FinishedStep", 1.5f);
		}
	}
	
	void FinishedStep(){
		state = GameState.Complited;
		ToNextStep();
	}
	
	void ToNextStep(){
		GameStepManager mgr = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		mgr.StepComplete();
	}
}
