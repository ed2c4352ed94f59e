using UnityEngine;

/// <summary>
/// Logs what the seeds collide with.
/// </summary>
public class SeedsObject : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnCollisionEnter(Collision theCollision)
	{
		Debug.Log("Hit "+theCollision.gameObject.name);
	}
}
