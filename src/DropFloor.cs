using UnityEngine;

public class DropFloor : MonoBehaviour {
	AudioSource dropSound;
	
	// Use this for initialization
	void Start () {
		dropSound = transform.Find("dropsound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any collider entering this trigger plays the drop sound.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		Debug.Log("Fruit dropped to floor");
		dropSound.audio.Play();
	}
}
