/*
 * Scrubs a harvest animation by where the harvester is relative to this stalk. The first call
 * picks the left or right clip and rewinds it; later calls only set the playback position.
 */
using UnityEngine;

public class Wheat : MonoBehaviour
{
	private float harvestDistance = 0.27f;
	private bool prepareAnimation = true;

	void Start()
	{
	}

	void Update()
	{
	}
	
	public void Harvest(Vector3 position, bool movingLeft)
	{
		// The clip is chosen once, so a later change of direction only flips the percentage and
		// doesn't switch clips.
		if (prepareAnimation) {
			prepareAnimation = false;
			if (movingLeft) {
				animation.clip = animation.GetClip("harvestwheatanimation");
				animation.Play("harvestwheatanimation", AnimationPlayMode.Stop);
			} else {
				animation.clip = animation.GetClip("harvestwheatanimationright2");
				animation.Play("harvestwheatanimationright2", AnimationPlayMode.Stop);
				
			}
			AnimationHelper.SetToTime(animation, 0);
		}
		
		float dist = this.transform.position.x+0.04922462f-position.x;
		// The range from -0.27 to 0.27 maps to 0 to 1. A position 0.27 to the right of the offset
		// stalk point gives dist -0.27, or 0%; a position exactly at that point gives 50%.
		float percent = (harvestDistance+dist) / (2*harvestDistance);
		percent = Mathf.Max(0f, percent);
		percent = Mathf.Min(1f, percent);
		// Moving right reverses the mapping, so the animation still moves forward as the harvester
		// passes.
		if (!movingLeft) percent = 1f - percent;
		AnimationHelper.SetToPercentage(animation, percent);
	}
}
