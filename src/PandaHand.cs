/*
 * Shows a panda hand that brings an item in and takes it away. Show parents the item to the anchor
 * child at an offset, reveals the renderer and plays pandahandin with a sound. Take unparents the
 * item and plays pandahandout. A Show call made before Start is stored and replayed once Start has
 * found the anchor and renderer.
 */
using UnityEngine;

public class PandaHand : MonoBehaviour
{		
	private GameObject holdingItem = null;
	private Transform anchor;
	private Renderer renderer;
	private bool initialized = false;
	private Vector3 offset;
	private AudioSource handInSound;
	private AudioSource pickUpToolFromHand;
	
	// Use this for initialization
	void Start()
	{
		anchor = transform.Find("Sprite/anchor");
		handInSound = transform.Find("HandInSound").GetComponent<AudioSource>();
		pickUpToolFromHand = transform.Find("PickUpToolFromHand").GetComponent<AudioSource>();
		renderer = GetComponentInChildren<Renderer>();
		renderer.enabled = false;
		initialized = true;
		
		if (holdingItem != null) {
			Show(holdingItem, offset);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	public bool IsAnimating() 
	{
		return animation.isPlaying;
	}
	
	// attach an item to panda hand
	public void Show(GameObject go, Vector3 _offset)
	{
		offset = _offset;
		holdingItem = go;
		
		if (!initialized) return;
		
		Debug.Log("attaching "+holdingItem+" "+anchor);
		
		renderer.enabled = true;
		holdingItem.transform.parent = anchor;
		holdingItem.transform.localPosition = offset;
		PlayHandInSound();
		
		animation.Play("pandahandin");
	}
	
	public void Show(GameObject go)
	{
		Show(go, Vector3.zero);
	}
	
	// take an item and remove hand
	public GameObject Take()
	{
		GameObject item = holdingItem;
		// The item is detached only if it is still under the anchor, so an item moved elsewhere
		// since Show keeps its new parent. Take returns null when nothing is held.
		if (holdingItem && holdingItem.transform.parent == anchor) {
			holdingItem.transform.parent = null;
		}
		holdingItem = null;
		
		PlayPickUpToolSound();
		
		animation.Play("pandahandout");
		return item;
	}
	
	public void SetVisible(bool on)
	{
		renderer.enabled = on;
	}
	
	private void PlayHandInSound()
	{
		handInSound.Play();
	}
	
	private void PlayPickUpToolSound()
	{
		pickUpToolFromHand.Play();
	}
}
