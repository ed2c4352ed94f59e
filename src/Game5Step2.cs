/*
 * Counts the ravens in the scene at start and lowers the count each time a raven reports flying
 * away. When the count reaches zero, every corn found at start fades to its ripe version, and the
 * step completes three seconds later through GameStepManager.
 */
using UnityEngine;

public class Game5Step2 : MonoBehaviour {
	private int ravenCount;
	private CornChaseravenBehavior[] corns;
	// Use this for initialization
	void Start () {
		corns = FindObjectsOfType( typeof(CornChaseravenBehavior) ) as CornChaseravenBehavior[];
		RavenBehavior[] ravens = FindObjectsOfType( typeof(RavenBehavior) ) as RavenBehavior[];
		ravenCount = ravens.Length;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void PrepareStep(){
	}

	private void StartStep(){
		RavenBehavior[] ravens = FindObjectsOfType( typeof(RavenBehavior) ) as RavenBehavior[];
		foreach(RavenBehavior raven in ravens){
			// Only ravens with canFlyIn set schedule a fly-in; the others ignore this call.
			raven.SetRavenFlyInTime();
		}
	}

	public void ReduceRavenCount(){
		ravenCount --;
		// The test is == 0, so calls after zero push the count negative and do not repeat the
		// fade.
		if(ravenCount == 0){
			foreach(CornChaseravenBehavior corn in corns){
				corn.UnripeCornFadeout();
			}
			float nextStepTime = 3f;
			Invoke("NextStep",nextStepTime);
		}
	}

	private void NextStep(){
		GameStepManager stepManager = FindObjectOfType( typeof(GameStepManager) ) as GameStepManager;
		stepManager.StepComplete();
	}
}
