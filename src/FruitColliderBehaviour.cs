using UnityEngine;

/// <summary>
/// Plays the falling sound for any object carrying PlayDragFallSound that enters this trigger.
/// </summary>
public class FruitColliderBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        PlayDragFallSound fallSound = other.GetComponent<PlayDragFallSound>();

        if (fallSound)
        {
            fallSound.Play();
        }
    }
}
