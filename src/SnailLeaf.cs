using UnityEngine;

public class SnailLeaf : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A snail leaving the leaf collider starts dangling; Fall ignores repeats as well.
	/// </summary>
	void OnTriggerExit(Collider c) {
		Debug.Log("exit: "+c);
		Snail snail = c.GetComponent<Snail>();
		if (snail != null) {
			if (!snail.IsFalling()) {
				snail.Fall();
			}
		}
	}
}
