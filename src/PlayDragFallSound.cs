/*
 * Plays the child DragFallSound audio source on request; the source is looked up once in Start.
 */
using UnityEngine;

public class PlayDragFallSound : MonoBehaviour {

	private AudioSource dragFallSound;

	private void Start (){
		dragFallSound = transform.Find("DragFallSound").GetComponent<AudioSource>();
	}
	
	private void Update (){
	
	}
	
	public void Play (){
		dragFallSound.Play();
	}
}
