using UnityEngine;

/// <summary>
/// Plays the logo animation on touch.
/// </summary>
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
		GameObject logoanim = GameObject.Find("ZenleTixLogo");
		Animation logo = logoanim.GetComponent<Animation>();
		logo.Play();
	}
}
