using UnityEngine;

public class MailBoxBehviour : MonoBehaviour {
	private AudioVolumeControl squirrelSound;
	
	// Use this for initialization
	void Start () {
		squirrelSound = transform.Find("Squirrel").GetComponentInChildren<AudioVolumeControl>();;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A touch is ignored while the animation is still playing.
	/// </summary>
	void OnTouch(UnityInputDetectorTouch touch){
		if(!animation.isPlaying){
			animation.Play();
		}
	}
	
	/// <summary>
	/// Not called in this class.
	/// </summary>
	void PlaySquirrelSound(){
		squirrelSound.audio.Play();
	}
}
