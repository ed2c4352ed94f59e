/*
 * Loads the shop on touch release; isLoading makes every later release do nothing.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour
{
	
	private bool isLoading;

	void Start()
	{
	}

	void Update()
	{
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		if (!isLoading) {
			isLoading = true;
			Loader.LoadShop(false);
		}
	}
}
