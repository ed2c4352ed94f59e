using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 
/// Handles the second step in the mingame.
/// 
/// 1) Takes the rake from the panda's hand.
/// 
/// 2) Places on the animation to the next placeholder (currently hold by the seeds).
///    
/// 3) Gives the seedbag to the panda.
/// 
/// 4) When the seedbag is dropped, the wheatgrowup listens for the seeds, each seed calls the function onthis script to grow wheat.
/// 
/// 
/// 
///</summary>

public class Game6Step2 : MonoBehaviour {
	/// <summary>
	/// Found by scene search, since the sack lives outside this step's hierarchy.
	/// </summary>
	SackBehaviour sack;
	PandaHand pandaHand;
	List<AnimationStepPlayer> players;
	// Use this for initialization
	void Start () {
		
		sack = (FindObjectOfType(typeof(SackBehaviour)) as SackBehaviour).GetComponent<SackBehaviour>();
		pandaHand = GetComponentInChildren<PandaHand>();
		// Each wheat under "Wheats" starts one placeholder ahead; a later call to GrowWheat moves
		// it one more.
		AnimationStepPlayer[] pArray = transform.Find("Wheats").GetComponentsInChildren<AnimationStepPlayer>();
		players = new List<AnimationStepPlayer>(pArray);
		players.ForEach(delegate(AnimationStepPlayer p) 
		{
			p.PlayToNextPlaceholder();
			
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Name is a "Row/Wheat" path below "Wheats", as built by the sack's trigger.
	/// </summary>
	public void GrowWheat(string wheatPath) {
		AnimationStepPlayer ap = transform.Find("Wheats/"+wheatPath).GetComponent<AnimationStepPlayer>();
		// Only wheats still in the list advance, so a seed hitting the same wheat twice grows it
		// once.
		if(players.Contains(ap)) {
			ap.PlayToNextPlaceholder();
			players.Remove(ap);
			// The last remaining wheat ends the step: sparkle, sack leaves, step completes after 2
			// seconds.
			if(players.Count == 0) {
				GetComponentInChildren<AreaSparkle>().Sparkle();
				sack.MoveTo(transform.Find("sackoutpoint").position);
				Invoke("NextToStep",2f);
			}
		}
		
	}

	void PrepareStep() {
	}
		
	void StartStep () {
		pandaHand.Show(sack.gameObject);
	}

	/// <summary>
	/// Called by the sack on its first touch, so the hand lets go of the rake only then.
	/// </summary>
	public void TakedTheRake() {
		pandaHand.Take();
	}



	void NextToStep () {
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
	}

}
