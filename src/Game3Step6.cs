/*
 * Waits until each child Step6TomatoTreeBehaviour has reported through TreeComplete after
 * StartStep starts their yellow leaf animations. Once the reports reach the number of children
 * found in Start, the step is reported complete two seconds later.
 */
using UnityEngine;

public class Game3Step6 : MonoBehaviour {


	private Step6TomatoTreeBehaviour[] tomatoBehaviours;
	private int completedTrees;
	
	private void Start (){
		tomatoBehaviours = GetComponentsInChildren<Step6TomatoTreeBehaviour>();
	}
	
	private void Update (){
	
	}

	public void TreeComplete (){
		completedTrees++;
		if(completedTrees >= tomatoBehaviours.Length){
			Invoke("NextToStep",2);
		}
	}

	private void PrepareStep (){
	
	}

	private void StartStep (){
		foreach(Step6TomatoTreeBehaviour item in tomatoBehaviours){
			item.PlayYellowLeafGrowUpAnimation();
		}
	}

	private void NextToStep (){
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		manager.StepComplete();
	}
}
