using UnityEngine;

public class Step5TomatoTreeBehaviour : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Play then jump to the end, so the tree shows fully grown with no visible growth.
		animation.Play("TomatoGrowUpAnimation");
		AnimationHelper.SetToEnd(animation);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
