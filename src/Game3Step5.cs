/*
 * Runs the snail stage. PrepareStep gathers every SnailBehaviour in the scene and takes their
 * count, then StartStep slides the glass into place, fades the snails and starts a laugh sound
 * that keeps rescheduling itself. The count is lowered from outside through DecreaseSnailCount.
 * When Update sees it at zero while running, it cancels the laugh loop and marks the stage
 * complete. RedTomatoGrowUp plays both tomato tree animations and reports the step done to the
 * GameStepManager two seconds later.
 */
using UnityEngine;

public class Game3Step5 : MonoBehaviour {

	private GameObject glass;
	private SnailBehaviour[] snails;
	private AudioSource snailLaughSound;
	private AreaSparkle endSparkle;


	private GameState state;
	enum GameState {
		none,
		running,
		complete
	}
	private int snailCount;

	private Transform tomato1;
	private Transform tomato2;
	private void Start (){
		glass = transform.Find("Glass").gameObject;
		endSparkle = transform.Find("endsparkle").GetComponent<AreaSparkle>();
		snailLaughSound = transform.Find("SnailLaughSound").GetComponent<AudioSource>();
		tomato1 = transform.Find("Sprouts/TomatoTree1");
		tomato2 = transform.Find("Sprouts/TomatoTree2");
	}
	private void PrepareStep (){
		snails = FindObjectsOfType(typeof(SnailBehaviour)) as SnailBehaviour[];
		snailCount = snails.Length;
	}
	/// <summary>
	/// Reads snails, so PrepareStep must have run first.
	/// </summary>
	private void StartStep (){
		state = GameState.running;
		iTween.MoveTo(glass,iTween.Hash("y",-0.6621952f,"islocal",true,"time",1,"easetype",iTween.EaseType.linear));
		// The laugh loop starts only if a snail was found; with none, Update completes the stage
		// on the first running frame.
		if(snails.Length > 0){
			PlaySnailLaughSound();
		}
		foreach(SnailBehaviour snail in snails){
			snail.PlayFadeAnimation();
		}
	}

	private void Update (){
		// The <= test means decrements past zero still end the stage, and the state check makes
		// this shutdown run once.
		if(state.Equals(GameState.running) &&snailCount <= 0){
			CancelInvoke("PlaySnailLaughSound");
			snailLaughSound.Stop();
			state = GameState.complete;
			Debug.Log("CancelInvoke");
		}
	}

	public void RedTomatoGrowUp (){
		tomato1.animation.Play();
		tomato2.animation.Play();
		Invoke("NextToStep",2);
	}

	private void NextToStep (){
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
	}

	private void PlaySnailLaughSound (){
		snailLaughSound.Play();
		float laughDelay = Random.Range(7.0f,12.0f);
		// Reschedules itself every 7 to 12 seconds until Update cancels it by name.
		Invoke("PlaySnailLaughSound",laughDelay);
	}

	public void DecreaseSnailCount (){
		this.snailCount--;
	}

	public void PlayEndSparkle (){
		this.endSparkle.Sparkle();
	}
}
