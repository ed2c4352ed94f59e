/*
 * Opens subscribeLink on touch release unless it is empty. A stored "subscribeLink" player
 * preference replaces the Inspector value at Start.
 */
using UnityEngine;

public class SubscribeButton : MonoBehaviour
{
	public string subscribeLink = string.Empty;
	
	void Start()
	{
		if(PlayerPrefs.HasKey("subscribeLink"))
        {
		    subscribeLink = PlayerPrefs.GetString("subscribeLink");
        }	
	}

	void Update()
	{
	
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch t)
	{	
		if(subscribeLink != string.Empty)
		{
		    Application.OpenURL(subscribeLink);
		}
	}
}
