/*
 * Runs the seed-package opening step. At start it shows the chosen fruit's logo on the package and
 * sets the opener sprite to stage 1. ChangePackageOpenImageStep only moves the opener forward
 * through numbered sprites. StartStep activates the CutLine. StepComplited plays the package
 * animation and deactivates the line, then hides it after 1.3 seconds and reports completion after
 * 2.0 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game1Step1 : MonoBehaviour
{
	private enum GameState{ NotRunning, Running, Complited }
	private GameState state = GameState.NotRunning;
		
	private GameStepManager manager;
	private CutLine cuttingLine;
	private int currentOpenStep;
	private tk2dSprite openerSprite;
	private GameObject package;
		
	void Start ()
	{
		manager = FindObjectOfType( typeof( GameStepManager ) ) as GameStepManager;
		cuttingLine = FindObjectOfType( typeof( CutLine ) ) as CutLine;
		package = transform.Find ("seedspackage").gameObject;
		openerSprite = package.transform.Find("top").Find("topsprite").gameObject.GetComponent<tk2dSprite>();
		PrepareFruitType();
		DisableContainerColliders();
	}
	
	void PrepareStep()
	{
	}

	private void PrepareFruitType()
	{
		// The name is built from the FruitType's enum name, so each fruit type needs a matching
		// "sack-" sprite in the collection.
		string fruitSpriteName = "sack-" + manager.fruitType.ToString ();
		tk2dSprite berrySprite = transform.Find ("seedspackage").Find ("berrylogo").gameObject.GetComponent<tk2dSprite> ();
		berrySprite.spriteId = berrySprite.GetSpriteIdByName (fruitSpriteName);
		ChangePackageOpenImageStep (1);
	}
	
	public void ChangePackageOpenImageStep(int step)
	{
		// Equal stages pass and lower ones are ignored. With stage 3 current, a request for 2 does
		// nothing and a request for 3 redraws.
		if (step < currentOpenStep) {
			return;
		}
		currentOpenStep = step;
		// From stage 5 onward, the top sprite moves to the placeholder's position.
		if (step > 4) {
		
			Vector3 openPosition = GameObject.Find("topsprite2-placeholder").transform.position;
			openerSprite.gameObject.transform.position = openPosition;
		}
		
		// Stage 4, for example, shows the sprite named "sackopen-4".
		string spriteName = "sackopen-" + step.ToString ();
		openerSprite.spriteId = openerSprite.GetSpriteIdByName (spriteName);
	}
	
	void StartStep()
	{
		state = GameState.Running;		
		cuttingLine.SetActive(true);
	}

	void Update ()
	{

	}

	public void StepComplited()
	{
		state = GameState.Complited;
		package.animation.Play();
		cuttingLine.SetActive(false);
		Invoke("PlayComplitedAnimations", 1.3f);
		Invoke("ToNextStep", 2.0f);
	}

	void PlayComplitedAnimations()
	{
		transform.Find ("cutline").gameObject.active = false;
		SeedsPackage seedsPackage = GameObject.Find("seedspackage").GetComponent<SeedsPackage>();
	}

	void ToNextStep()
	{
		manager.StepComplete();
	}
	void DisableContainerColliders()
	{
		List<SeedContainer> containerList = new List<SeedContainer>( GetComponentsInChildren<SeedContainer>() );
		foreach (SeedContainer container in containerList)
		{
			container.gameObject.collider.enabled = false;
		}
	}
}
