/*
 * Manages the corn-cutting step. Child corn colliders start disabled until
 * EnableCornCollider(true) is called, and each cut lowers a counter. After the last cut, the
 * baskets sparkle at 1.5 s and the step completes at 3 s.
 */
using UnityEngine;

public class Game5Step3 : MonoBehaviour {
	private const int stepId = 3;
	private int cornCount;	
	private CutCornBehavior[] corns;
	// Use this for initialization
	void Start () {
		// The count comes from the same child components the array holds, so each CutCornBehavior
		// must report exactly once through CutCornNumber.
		cornCount = transform.GetComponentsInChildren<CutCornBehavior>().Length;
		corns = GetComponentsInChildren<CutCornBehavior>();
		EnableCornCollider(false);
	}

	public void EnableCornCollider(bool enable){
		foreach(CutCornBehavior corn in corns){
			corn.collider.enabled = enable;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void CutCornNumber(){
		cornCount --;
		if(cornCount == 0){
			float sparkleTime = 1.5f;
			// Sparkle and NextStep are scheduled from the same moment, so the sparkle always comes
			// 1.5 s before completion.
			Invoke("Sparkle",sparkleTime);
			float nextTime = 3f;
			Invoke("NextStep",nextTime);
		}
	}

	private void Sparkle(){
		BasketBehavior[] baskets = FindObjectsOfType( typeof(BasketBehavior) ) as BasketBehavior[];
		foreach(BasketBehavior basket in baskets){
			basket.Sparkle();
		}
	}
	
	private void NextStep(){
		GameStepManager stepManager = FindObjectOfType( typeof(GameStepManager) ) as GameStepManager;
		stepManager.StepComplete();
	}
	
	private void PrepareStep(){
	}
	
	private void StartStep(){
		// Only the first BasketBehavior found among the children slides in.
		BasketBehavior basket = transform.GetComponentInChildren<BasketBehavior>();
		basket.SlideIn();
	}
}
