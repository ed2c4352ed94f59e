/*
 * Sends OnParentsButtonPressed, with no argument, to listeners when a touch is released.
 */
using UnityEngine;

public class ParentButton : DispatchingMonoBehaviour
{
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
	
	void OnTouchRelease (UnityInputDetectorTouch touch)
	{
		DispatchMessage("OnParentsButtonPressed", null);
	}
}
