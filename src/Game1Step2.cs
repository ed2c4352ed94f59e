/*
 * Runs the seed-pouring stage. Start caches the hand, the rotatable seed package, its seeds, the
 * sparkle and three sounds, turns off every SeedContainer collider below this object and swaps the
 * sack logo and seed sprites to names built from manager.fruitType. PrepareStep raises the hand,
 * and StartStep sets the state to Running and restarts the package timer. Update then polls
 * DragRotate until the package reads fully rotated. RotationComplited drops the seeds under
 * physics, and a chain of Invoke calls by method name then sparkles, gathers the seeds onto the
 * hand, moves hand and package away and finally calls manager.StepComplete.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game1Step2 : MonoBehaviour
{
	
	GameObject pandaHand;
	DragRotate dragRotate;
	SeedsPackage package;
	/// <summary>
	/// The default value of state is NotRunning, the first member, so Update does nothing until
	/// StartStep sets Running.
	/// </summary>
	private enum GameState { NotRunning, Running, Complited };
	GameState state;
	GameStepManager manager;
	Transform seeds;
	AreaSparkle sparkle;
	
	AudioSource fallingseedsound;
	AudioSource tiltbagsound;
	AudioSource handinsound;
	
	void Start()
	{
		pandaHand = transform.Find("pandahand").gameObject;
		dragRotate = transform.Find("seedspackage2").GetComponent<DragRotate>();
		package = transform.Find("seedspackage2").gameObject.GetComponent<SeedsPackage>();
		manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		// The children of this "Seeds" object get their sprites swapped in
		// PrepareCorrectSeedSpriteImage and are detached in FinishThisStep.
		seeds = package.gameObject.transform.Find("Seeds");
		sparkle = pandaHand.transform.Find("sparkle").GetComponent<AreaSparkle>();
		
		fallingseedsound = GameObject.Find("sound11").GetComponent<AudioSource>();
		tiltbagsound = GameObject.Find("sound10").GetComponent<AudioSource>();
		handinsound = GameObject.Find("HandInSound").GetComponent<AudioSource>();
		
		DisableContainerColliders();
		
		PrepareFruitType();
		PrepareCorrectSeedSpriteImage();
	}
	

	void PrepareStep()
	{
		PandaHandIn();
		// Invoke finds its target by name string, so renaming the method stops the call without
		// any compile error.
		Invoke("MoveSeedPackageToScreen", 0.8f);
	}
	
	void StartStep()
	{
		state = GameState.Running;
		package.RestartTimer();
	}
	
	void PandaHandIn()
	{
		Vector3 amount = Vector3.zero;
		amount.y = 0.7f;
		// MoveBy is relative: the hand rises 0.7 units from wherever it is, and PandaHandOut
		// lowers it by the same 0.7, so the two cancel only when run in pairs.
		iTween.MoveBy(pandaHand, iTween.Hash("amount", amount, "time", 1.2f, "easetype", "easeOutSine"));
		
		handinsound.audio.Play();
	}
	
	void PandaHandOut()
	{
		Vector3 amount = Vector3.zero;
		amount.y = -0.7f;
		iTween.MoveBy(pandaHand, iTween.Hash("amount", amount, "time", 1f, "easetype", "easeOutSine"));
	}

	void PrepareFruitType()
	{
		// For example, a fruitType that prints as X gives the sprite name "sack-X", which must
		// exist in the logo sprite's collection.
		string spritename = "sack-"+manager.fruitType.ToString();
		tk2dSprite sprite = transform.Find("seedspackage2").Find("berrylogo").gameObject.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(spritename);
	}
	
	void PrepareCorrectSeedSpriteImage()
	{
		List<Transform> seedTransformList = GetChildObjectsInGameObject(seeds.gameObject);
		string spritename = "seed-"+manager.fruitType.ToString();
		foreach(Transform seedTransform in seedTransformList) {
			tk2dSprite sprite = seedTransform.gameObject.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName(spritename);
		}
		
	}
	
	List<Transform> GetChildObjectsInGameObject(GameObject parentObject)
	{
        List<Transform> childList = new List<Transform>();
        Transform parentTransform = parentObject.transform;

        foreach (Transform childTransform in parentTransform)
        {
			childList.Add(childTransform);
        }

        return childList;
	}



	void ToggleKinematicFromAllSeeds(bool on)
	{
		// GameObject.Find searches the whole scene and sees only active objects, so each of these
		// five names must belong to one active seed with a Rigidbody, or go is null.
		ToggleKinematicFromSeed("seed", on);
		ToggleKinematicFromSeed("seed2", on);
		ToggleKinematicFromSeed("seed3", on);
		ToggleKinematicFromSeed("seed4", on);
		ToggleKinematicFromSeed("seed5", on);
	}
	
	void ToggleKinematicFromSeed(string seedObjectName, bool on)
	{
		GameObject go = GameObject.Find(seedObjectName);
		go.rigidbody.isKinematic = on;
		// With on false the seed is only handed to physics and keeps its parent; with on true it
		// is frozen and parented under the hand, so it moves with the hand.
		if (!on) {
			return;
		}
		
		go.transform.parent = pandaHand.transform;
	}

	
	void Update ()
	{
		if (state != GameState.Running) return;
		// Approximately only matches within float tolerance of 1, so a rotation reading that stops
		// at 0.99 never completes the step; setting Complited in RotationComplited keeps this from
		// firing again on later frames.
		if (Mathf.Approximately(1, dragRotate.GetPercentageRotated())) RotationComplited();
	}
	
	void RotationComplited()
	{
		dragRotate.enabled = false;
		state = GameState.Complited;
		
		transform.Find("seedspackage2").collider.enabled = false;
		// The seeds become non-kinematic and fall, while still parented under Seeds.
		ToggleKinematicFromAllSeeds(false);
		fallingseedsound.audio.Play();
		
		// Timeline after full rotation: sparkle at 0.7 s, then FinishThisStep at 2 s.
		Invoke("Sparkle", 0.7f);
		
		Invoke("FinishThisStep", 2f);
	}
	
	void MoveSeedPackageToScreen()
	{
	}
	
	void Sparkle()
	{
		sparkle.Sparkle();
	}
	
	void FinishThisStep()
	{
		// DetachChildren unparents every child of Seeds first, and the toggle below then freezes
		// and reparents only the five named seeds to the hand before it moves out.
		seeds.DetachChildren();
		ToggleKinematicFromAllSeeds(true);
		
		PandaHandOut();
		package.MoveToPlaceholder("placeholderOffScreen", 1.5f);
		
		// This 1.5 s delay matches the 1.5 s package move, so the package is deactivated only
		// after it reaches the off-screen placeholder.
		Invoke("ToNextStep", 1.5f);
	}
	
	void ToNextStep()
	{
		package.gameObject.active = false;
		manager.StepComplete();
	}
	
	void DisableContainerColliders()
	{
		List<SeedContainer> containers = new List<SeedContainer>(GetComponentsInChildren<SeedContainer>());
		foreach(SeedContainer c in containers) {
			c.gameObject.collider.enabled = false;
		}
	}
}
