/*
 * Sets up the tree for the fruit type held by the GameStepManager. Start keeps normaltree for
 * apple and orange, or palmtree for banana and coconut, plus the matching fruit child, and
 * destroys the other children by name. It then poses the tree animation at its end and the fruit
 * animation at its midpoint. Grow later plays the fruit on from halfway, and its sound half a
 * second after.
 */
using UnityEngine;

public class FertilizedTree : MonoBehaviour
{
	private FruitType fruitType;
	private Animation fruitgrow;
	bool car;
	private AudioSource sound;
	
	// Use this for initialization
	void Start () 
	{
		// get the fruit type from the step manager
		GameStepManager gsm = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		fruitType = gsm.fruitType;
		
		GameObject tree = null;
		Debug.Log ("fruit type: "+gsm.fruitType);
		
		sound = transform.Find("sound").GetComponent<AudioSource>();
		
		// pick tree and fruit depending on the fruit type
		switch (gsm.fruitType) 
		{
			case FruitType.Apple:
				tree = transform.Find("normaltree").gameObject;
				fruitgrow = transform.Find("apple").GetComponent<Animation>();
				TryDestroy("orange");
				TryDestroy("banana");
				TryDestroy("coconut");
				TryDestroy("palmtree");
				break;
			case FruitType.Orange:
				tree = transform.Find("normaltree").gameObject;
				fruitgrow = transform.Find("orange").GetComponent<Animation>();
				TryDestroy("apple");
				TryDestroy("banana");
				TryDestroy("coconut");
				TryDestroy("palmtree");
				break;
			case FruitType.Banana:
				tree = transform.Find("palmtree").gameObject;
				fruitgrow = transform.Find("banana").GetComponent<Animation>();
				TryDestroy("orange");
				TryDestroy("apple");
				TryDestroy("coconut");
				TryDestroy("normaltree");
				break;
			case FruitType.Coconut:
				tree = transform.Find("palmtree").gameObject;
				fruitgrow = transform.Find("coconut").GetComponent<Animation>();
				TryDestroy("orange");
				TryDestroy("banana");
				TryDestroy("apple");
				TryDestroy("normaltree");
				break;
		}

		tree.transform.localPosition = Vector3.zero;
        AnimationHelper.SetToPercentage(tree.GetComponent<Animation>(), 1f);
		AnimationHelper.SetToPercentage(fruitgrow, 0.5f);
	}

	/// <summary>
	/// Find returns null for a child that is absent, so names that are not present are skipped
	/// instead of throwing.
	/// </summary>
	void TryDestroy(string name)
	{
        Transform t = transform.Find(name);
        if (t != null) {
            Destroy(t.gameObject);
        } 
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	//grow the fruit
	public void Grow()
	{
        Debug.Log("growing "+fruitType);
		// Invoke calls PlaySound by name after 0.5 seconds, so the sound starts partway into the
		// fruit animation.
		Invoke("PlaySound", 0.5f);
		AnimationHelper.SetToPercentageAndPlay(fruitgrow, 0.5f);
	}
	
	private void PlaySound()
	{
		sound.audio.Play();
	}
}
