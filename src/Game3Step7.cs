/*
 * Sets up the closing sequence. PrepareStep tells each child RandomTomatoRotation to prepare for
 * the end, and StartStep moves the basket to its local height with an ease-out-back tween, plays
 * its sound and has the scene object named SpiderSpawner spawn spiders.
 */
using UnityEngine;

public class Game3Step7 : MonoBehaviour {

	private GameObject basket;

	private AudioSource basketInSound;
	private void Start (){
		basket = transform.Find("EndSequenceBasket").gameObject;
		basketInSound = transform.Find("BasketInSound").GetComponent<AudioSource>();
	}
	
	private void PrepareStep (){
		RandomTomatoRotation[] tomatoes = GetComponentsInChildren<RandomTomatoRotation>();
		foreach(RandomTomatoRotation item in tomatoes){
			item.PrepareForEndSequence();
		}

	}

	private void StartStep (){
		iTween.MoveTo(basket,iTween.Hash("y",-0.7f,"islocal",true,"easetype",iTween.EaseType.easeOutBack,"time",1.0f));
		basketInSound.Play();
		GameObject.Find("SpiderSpawner").GetComponent<spiderspawner>().SpawnSpiders();
	}
	
	private void Update (){
	
	}
}
