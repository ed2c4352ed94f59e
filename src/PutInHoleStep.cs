using UnityEngine;

public class PutInHoleStep : MonoBehaviour
{
	PandaHand hand;
	GameObject sprout;
	
	// Use this for initialization
	void Start ()
	{
		sprout = transform.Find("Sprout").gameObject;
		hand = (PandaHand)transform.Find("PandaHand").GetComponent(typeof(PandaHand));
		
		

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void PrepareStep()
	{
	}
	
	void StartStep()
	{
		// The hint hand and the sprout's first child renderer are shown together when the step
		// starts.
		hand.Show(sprout);
		sprout.transform.GetChild(0).renderer.enabled = true;
		
	}
}
