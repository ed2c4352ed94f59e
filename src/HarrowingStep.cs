/*
 * Runs the harrowing step. PrepareStep finds the cut-out field and the hand, and StartStep shows
 * the hand on the rake and starts polling. Each frame, once at most 25% of the field remains, the
 * step is reported complete to GameStepManager exactly once.
 */
using UnityEngine;

public class HarrowingStep : MonoBehaviour
{
	private CutOutImage field;
	private PandaHand hand;
	private bool active;
	
	private void PrepareStep()
	{
		field = GetComponentInChildren<CutOutImage>();
		hand = GetComponentInChildren<PandaHand>();
	}
	
	private void StartStep()
	{
		active = true;
		Rake rake = GetComponentInChildren<Rake>();
		hand.Show(rake.gameObject);
	}
	
	private void Update()
	{
		if (!active) return;
		Debug.Log("GetRemainingPercentage "+field.GetRemainingPercentage());
		if (field.GetRemainingPercentage() <= 0.25f) {
			// Clearing active first keeps StepComplete from being called on later frames.
			active = false;
			GameStepManager manager = FindObjectOfType(typeof (GameStepManager)) as GameStepManager;
			manager.StepComplete();
		}
	}
}
