/*
 * When this object receives OnTouch, logs a message and plays the animation on a logo object found
 * by name.
 */
using UnityEngine;

public class spidertest : MonoBehaviour 
{
	
	void Start () 
	{
		
	}
	
	
	void Update () 
	{
		
	}
	
	void OnTouch()
	{
		Debug.Log("Run Spider");
		GameObject logoObject = GameObject.Find("ZenleTixLogo");
		Animation logoAnimation = logoObject.GetComponent<Animation>();
		logoAnimation.Play();
	}
}
