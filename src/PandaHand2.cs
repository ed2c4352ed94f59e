/*
 * Holds an item at the hand's anchor and plays the pandahandup clip forward to raise the hand and
 * backward to lower it. Show called before Start only stores the item and offset, and Start
 * replays it once the anchor and sounds are cached. Take unparents the item if it is still under
 * the anchor, clears it, plays the pick-up sound and lowers the hand.
 */
using UnityEngine;

public class PandaHand2 : MonoBehaviour
{
	private GameObject holdingItem;
	private Transform anchor;
	
	bool initialized;
	Vector3 offset;
	
	AudioSource handInSound;
	AudioSource pickUpToolFromHand;
	
	void Start()
	{
		anchor = transform.Find("Sprite/anchor");
		
		handInSound = transform.Find("HandInSound").GetComponent<AudioSource>();
		pickUpToolFromHand = transform.Find("PickUpToolFromHand").GetComponent<AudioSource>();
		
		initialized = true;
		// This replays a Show that came before initialization, using the item and offset it
		// stored.
		if (holdingItem != null) Show(holdingItem, offset);
	}
	
	void Update()
	{
	}
	
	public bool IsAnimating()
	{
		return animation.isPlaying;
	}
	
	public void Show(GameObject go, Vector3 _offset)
	{
		offset = _offset;
		holdingItem = go;
		if (!initialized) return;
		
		Debug.Log("attaching "+holdingItem+" "+anchor);
		
		holdingItem.transform.parent = anchor;
		holdingItem.transform.localPosition = offset;
		
		PlayHandInSound();
		// The speed is reset to 1 because PandaHandOut leaves this clip at -1.
		animation["pandahandup"].speed = 1;
		animation.Play("pandahandup");
	}
	
	public void Show(GameObject go)
	{
		Show(go, Vector3.zero);
	}
	
	public GameObject Take()
	{
		// The item is released only if it is still under the anchor; if something else reparented
		// it, it keeps that parent.
		if (holdingItem &&
		    holdingItem.transform.parent == anchor)
		{
			holdingItem.transform.parent = null;
		}
		
		holdingItem = null;
		
		PlayPickUpToolSound();
		PandaHandOut();
		
		return holdingItem;
	}
	
	public void SetVisible(bool on)
	{
		renderer.enabled = on;
	}
	
	public void PandaHandOut()
	{
		// Starting from the clip's end at speed -1 plays the raise animation backward, back to its
		// start.
		animation["pandahandup"].time = animation["pandahandup"].length;
		animation["pandahandup"].speed = -1;
		animation.Play("pandahandup");
	}
	
	void PlayHandInSound()
	{
		handInSound.Play();
	}
	
	void PlayPickUpToolSound()
	{
		pickUpToolFromHand.Play();
	}
}
