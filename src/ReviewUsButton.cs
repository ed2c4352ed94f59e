/*
 * Opens reviewUsLink on touch release unless it is empty. A stored "reviewUsLink" player
 * preference replaces the Inspector value at Start.
 */
using UnityEngine;

public class ReviewUsButton : MonoBehaviour
{
	public string reviewUsLink = string.Empty;
	
	void Start()
	{
		if(PlayerPrefs.HasKey("reviewUsLink"))
        {
		    reviewUsLink = PlayerPrefs.GetString("reviewUsLink");
        }	
	}

	void Update()
	{
	
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		if(reviewUsLink != string.Empty)
		{
		    Application.OpenURL(reviewUsLink);
		}
	}
}
