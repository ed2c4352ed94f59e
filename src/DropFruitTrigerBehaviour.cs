/*
 * Ground trigger for falling fruit. It plays the drop sound for collectfruit objects and always
 * tells the basket's trigger that the object missed, so the basket's count of remaining fruit goes
 * down.
 */
using UnityEngine;
using P31RestKit;

public class DropFruitTrigerBehaviour : MonoBehaviour {
	
	private AudioSource dropFruitSound;
	
	// Use this for initialization
	void Start () {
		
		dropFruitSound = transform.Find("DropFruitSound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void OnTriggerEnter(Collider col)
	{
		collectfruit target= col.GetComponent<collectfruit>();
		
		if(target)
		{
			
			dropFruitSound.Play();
			
		}	
		
		GameObject.Find("Basket").GetComponentInChildren<BasketTrigerBehaviour>().MissedBasket(col);
	}
}
