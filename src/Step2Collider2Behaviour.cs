using UnityEngine;

/// <summary>
/// Sits on a hole; FallDowned is called by the seed tween when the seed reaches it.
/// </summary>
public class Step2Collider2Behaviour : MonoBehaviour
{
	Step2SproutBehaviour sprout;
	SeedBehaviour seed;
	AudioSource fallDownSound;

	// Use this for initialization
	void Start ()
	{
		sprout = transform.parent.GetComponent<Step2SproutBehaviour> ();							//<--Find Step2SproutBehaviour
		seed = GameObject.FindObjectOfType (typeof(SeedBehaviour)) as SeedBehaviour; 
		fallDownSound = transform.Find ("FallDownSound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void FallDowned(){
		fallDownSound.Play ();
		// The parent sprout counts the planting and decides whether the step is finished.
		sprout.SetChildRenderer (true);								//<--播放声音，调用Step2SproutBehaviour的SetChildRenderer
	}
}
