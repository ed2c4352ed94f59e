using UnityEngine;

public class WaterBehaviour : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Shrinks at 0.5 per second until zero; only x is checked for the clamp.
		if (transform.localScale != Vector3.zero) {

			transform.localScale -= Vector3.one * Time.deltaTime * 0.5f;

			if (transform.localScale.x <= 0) {

				transform.localScale = Vector3.zero;

			}

		}

	}
}
