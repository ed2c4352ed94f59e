/*
 * Opens a fixed web page in the browser on touch release.
 */
using UnityEngine;

public class LikeButton : MonoBehaviour
{

	void Start()
	{
	}

	void Update()
	{
	}

	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		Application.OpenURL("http://www.facebook.com/sampleappmaker");
	}
}
