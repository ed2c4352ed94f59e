/*
 * Tracks the fruit on the tree until each one has landed in the basket or missed it, then reports
 * to step 7. Two seconds after Start, it gathers every fruitCollider under "tree" and begins
 * counting. Each fruit is removed from the list either when it enters this trigger or when the
 * ground trigger calls MissedBasket. Update calls Game2Step7.FruitCollected once the list is
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;
using P31RestKit;

//child behaviour responsible for basket movement bump
public class BasketTrigerBehaviour : MonoBehaviour {
	
	private AudioSource basketInSound;
	/// <summary>
	/// Stays false until AddFruits fills the list, so the list being empty during the first two
	/// seconds does not end the step.
	/// </summary>
	private bool counting =false;
	private List<fruitCollider>fruitList = new List<fruitCollider>();
	// Use this for initialization
	void Start () {
		
		basketInSound = transform.Find("BasketInSound").GetComponent<AudioSource>();
		Invoke("AddFruits",2f);
	}
	
	void AddFruits() {
		
		fruitList.AddRange( GameObject.Find("tree").transform.GetComponentsInChildren<fruitCollider>());
		counting=true;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(fruitList.Count<=0 && counting)
		{
		
			// Cleared before the call so FruitCollected is sent only once, even though the list
			// stays empty on later frames.
			counting =false;
			 GameObject.Find("step7").GetComponent<Game2Step7>().FruitCollected();
		}
		
		
		
		
	}
	
	public void MissedBasket(Collider col)
	{
		fruitCollider fruitListener=col.GetComponentInChildren<fruitCollider>();
		
		
		fruitListener.RemoveListener(col.gameObject);
		fruitList.Remove(fruitListener);
		
		
		
	}
	
	void OnTriggerEnter(Collider col)
	{
		collectfruit target= col.GetComponent<collectfruit>();
		fruitCollider fruitListener=col.GetComponentInChildren<fruitCollider>();
		
		
		fruitListener.RemoveListener(col.gameObject);
		fruitList.Remove(fruitListener);
		
		
		
		// Only objects with collectfruit count as caught. For those, the sound plays, the fruit
		// falls under gravity with dragging turned off, it is held to the z plane without x/y
		// tilting, and the basket bumps.
		if(target)
		{
			
			basketInSound.Play();
			target.rigidbody.useGravity=true;
			target.GetComponent<Drag>().enabled=false;
			target.rigidbody.constraints= RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			
			BasketBumpMove.BumpBasket(transform.parent.gameObject);
			
		}
	}
}
