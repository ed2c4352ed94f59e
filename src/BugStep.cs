/*
 * Runs the bug step. Start removes decreaseBugsBy random bugs, and PrepareStep sets the fruit type
 * on the seed containers, then starts every remaining bug while counting the insects. While
 * running, Update keeps the insect sound playing and re-fades it in every second until the insect
 * count reaches zero. Each touched bug is destroyed with a particle burst at its position. Once
 * the touch count reaches the number of remaining bugs, the step sparkles, waits, and reports
 * completion to GameStepManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class BugStep : MonoBehaviour
{
	private enum GameState{ NotRunning, Running, Complited }

	public int decreaseBugsBy = 1;

	private AudioSource bugInSound;
		
	private int killedInsectCount;
	private float fadeInTimer;
		
	private GameState state = GameState.NotRunning;
	private GameStepManager manager;
	private List<Bug> bugs;
	private List<FlyTarget> flyTargets;
	private List<SeedContainer> containerList = new List<SeedContainer>();
	private ParticleEmitter bugLightEmiter;
	private AreaSparkle endEmiter;
	private int bugsKilled;
	private bool canPlayFadeInSound = false;

		
	void Start ()
	{
		manager = FindObjectOfType( typeof( GameStepManager ) ) as GameStepManager;
		containerList = new List<SeedContainer>(GetComponentsInChildren<SeedContainer>());
		
		bugInSound = transform.Find("BugInSound").GetComponent<AudioSource>();
		// Volume starts at zero, so the fade in Update begins from silence.
		bugInSound.transform.GetComponent<AudioVolumeControl>().SetRelativeVolume(0.0f);
		bugs = new List<Bug>(GetComponentsInChildren<Bug>());
		bugLightEmiter = transform.Find("BugLight").GetComponent<ParticleEmitter>();
		endEmiter = GetComponentInChildren<AreaSparkle>();
		flyTargets = new List<FlyTarget>(GetComponentsInChildren<FlyTarget>());
		DisableContainerColliders();
		// Bugs are removed here, before PrepareStep starts the rest, so removed bugs never move or
		// count. With 5 bugs and decreaseBugsBy 1, four remain and four touches finish the step.
		PrepareBugs();
	}

	void Update ()
	{
		if (state.Equals(GameState.Running))
		{		
			if (canPlayFadeInSound) 
			{
			  	if (!bugInSound.isPlaying) bugInSound.Play();
			  	// Once a second after StartStep, FadeIn(1.0) is called again and the timer is
			  	// reset.
			  	if (Time.time > fadeInTimer + 1.0f) 
				{
					float maxAudioVolume = 1.0f;
					bugInSound.transform.GetComponent<AudioVolumeControl>().FadeIn(maxAudioVolume);
					fadeInTimer = Time.time;
				}
			}
		}
	}

	private void PrepareStep()
	{		
		PrepareFruitType();
		StartBugsMovement();
	}
	private void StartStep()
	{
		state = GameState.Running;
		canPlayFadeInSound = true;
		fadeInTimer = Time.time;
	}

	
	private List<Transform> GetChildsFrom(string parentObjectName)
	{
		List<Transform> childList = new List<Transform>();
		Transform parentObject = transform.Find(parentObjectName).transform;
		foreach (Transform child in parentObject) {
			childList.Add(child);
		}
		return childList;
	}

	private void PrepareFruitType()
	{
		FruitType fruit = manager.fruitType;	
		foreach (SeedContainer element in containerList) {
			SeedContainer container = (SeedContainer) element.GetComponent (typeof (SeedContainer));
			container.SetType (fruit, true);
			container.SetAnimationPositionToEnd ();
		}

	}
	private void PrepareBugs()
	{
		for (int decr = 0; decr < decreaseBugsBy; decr ++ )
		{
			DestroyRandomBug();
		}	
	}

	private void DestroyRandomBug()
	{
		if (bugs.Count < 1)
		{
			Debug.Log("Trying to destroy bug, but no bugs in list anymore..");
			return;
		}
		
		int max = bugs.Count-1;
		// The upper argument is Count-1 and the result indexes the list directly.
		int randBug = Mathf2.BetterRandomInt(0, max);
		GameObject go = bugs[randBug].gameObject;
		bugs.Remove(bugs[randBug]);
		Destroy(go);
		
	}
	private void StartBugsMovement()
	{	
		foreach (Bug bug in bugs)
		{
			bug.SetFlyTargets(flyTargets);
			bug.StartMove();
			// Each insect adds one here; DecreaseKilledInsect takes one away per insect touch.
			if (bug.bugType.Equals(Bug.BugTypes.Insect))  IncreaseKilledInsect();
		}
	}

	public void BugWasTouched(GameObject bug)
	{		
		bugsKilled++;
		// Destroy is deferred to the end of the frame, so the bug's transform can still be read
		// below.
		Destroy(bug);
		Vector3 position = bug.transform.position;
		// The burst takes the bug's x and y but keeps the emitter's own depth.
		position.z = bugLightEmiter.transform.position.z;
		bugLightEmiter.transform.position = position;
		bugLightEmiter.Emit();
		
		// Touches are counted, not unique bugs. With four survivors, the fourth touch schedules
		// FinishStep half a second later.
		if (bugsKilled >= bugs.Count) Invoke("FinishStep", 0.5f);
	}

	public void DecreaseKilledInsect()
	{
		killedInsectCount -= 1;
		Debug.Log(killedInsectCount);
		// At zero the sound stops, and clearing the flag keeps Update from restarting it.
		if (killedInsectCount <= 0) 
		{
		bugInSound.Stop();
		canPlayFadeInSound = false;
		}
	}

	
	private void IncreaseKilledInsect()
	{
		killedInsectCount += 1;
		Debug.Log(killedInsectCount);
	}

	void FinishStep()
	{		
		endEmiter.Sparkle();
		// The step is reported complete 2.5 seconds after the end sparkle.
		Invoke("ToNextStep", 2.5f);
	}

	void ToNextStep()
	{
		state = GameState.Complited;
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
