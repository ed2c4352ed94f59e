using UnityEngine;
using System.Collections.Generic;

public class SeedsInHolesStep : MonoBehaviour
{
	public PandaHand2 hand;
	
	public bool isPandHandVisible = false;

	List<GameObject> containersList = new List<GameObject>();

	// Use this for initialization
	
	private int seedsplanted;
	private GameObject seeds;
	
	void Start ()
	{
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		
		seeds = transform.Find("Seeds").gameObject;
		GameObject container1 = transform.Find("containers/container1").gameObject;
		GameObject container2 = transform.Find("containers/container2").gameObject;
		GameObject container3 = transform.Find("containers/container3").gameObject;

		GameObject container4 = transform.Find("containers/container4").gameObject;
		GameObject container5 = transform.Find("containers/container5").gameObject;
		
		
		containersList.Add(container1);
		containersList.Add(container2);
		containersList.Add(container3);
		containersList.Add(container4);
		containersList.Add(container5);
		
		EnableContainerColliders();
		
		plantsound = GameObject.Find ("sound12").GetComponent<AudioSource> ();
	}
	
	/// <summary>
	/// Fruit type must be set on the containers before the seed sprites and the hand are shown.
	/// </summary>
	void PrepareStep()
	{
		PrepareFruitType();
		PrepareCorrectSeedSpriteImage();
		hand.Show(seeds);
	}
	
	void StartStep()
	{
		
		state = GameState.Running;
	}
	
	void Update ()
	{
				
	}
	
	/*
	 * Find the which fruit type should be used for this leveltype
	 * and assign the fruit type for all of the containers
	 */
	private void PrepareFruitType() {
		
		FruitType type = manager.fruitType;
		foreach (GameObject item in containersList) {
			SeedContainer container = (SeedContainer)item.GetComponent(typeof(SeedContainer));
			container.SetType(type, true);
			container.SetAnimationPositionToBegining();
		}
		
	}
	
	/// <summary>
	/// Returns the open list of Gameobjects
	/// </summary>
	/// <returns>
	/// List<GameObject> of all of the childs of parentObject
	/// </returns>
	/// <param name='parentObject'>
	/// GameObject to use as a parent
	/// </param>
	private List<GameObject> GetChildsFrom(GameObject parentObject)
	{
		List<GameObject> result = new List<GameObject> ();
		Transform childs = parentObject.transform;
		foreach (Transform trans in childs) {
			result.Add (trans.gameObject);
			
		}
		return result;
	}
	
	
	/**
	 * FruitType are having same name as the sprite image in enviroment
	 * and thus there is no need for mapping
	 */
	private void PrepareCorrectSeedSpriteImage() {
		List<GameObject> handSeedsList = GetChildsFrom (seeds);
		// Sprite names are "seed-" plus the fruit type name, so renaming an enum value needs a
		// matching sprite.
		string spriteName = "seed-" + manager.fruitType.ToString();
		foreach (GameObject handSeed in handSeedsList) {
			tk2dSprite sprite = handSeed.GetComponentInChildren (typeof(tk2dSprite)) as tk2dSprite;
			sprite.spriteId = sprite.GetSpriteIdByName (spriteName);
			
		}
	}
	
	public void TakePandaHandAway() {
		
	}
	
	public void SeedCollidedToContainer(GameObject container) {
		SeedContainer script = (SeedContainer)container.GetComponent(typeof(SeedContainer));
		// The container collider is turned off before growing, so a second seed cannot trigger it.
		container.collider.enabled = false;
		
		plantsound.audio.Play ();

		// GrowPlant returns false for a container already planted, so it does not count twice.
		if (script.GrowPlant ()) {
			
			seedsplanted++;
			// The step finishes once every one of the five containers has grown a plant.
			if (seedsplanted >= containersList.Count) {
				StepFinished ();
			}
		}
	}
	
	public void GiveSeedAgain() {
		
	}
	
	private void StepFinished() {
		state = GameState.Complited;
		hand.PandaHandOut ();
		// Waits 3 seconds so the hand can leave before the step manager moves on.
		Invoke ("ToNextStep", 3);

	}
	
	private void ToNextStep() {
		manager.StepComplete();
	}
	
	
	private enum GameState{
		NotRunning,
		Running,
		Complited
	}
	
	
	private GameState state = GameState.NotRunning;
	private GameStepManager manager;
	
	
	private void EnableContainerColliders () {
		List<SeedContainer> containers = new List<SeedContainer> (GetComponentsInChildren<SeedContainer> ());
		foreach (SeedContainer container in containers) {
			container.gameObject.collider.enabled = true;
		}
	}
	
	private AudioSource plantsound;
}
