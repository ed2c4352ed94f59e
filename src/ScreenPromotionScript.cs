/*
 * Shows a cross-promotion image. A loading animation plays until CrossPromotionScript has loaded;
 * then its texture goes onto the PromotionalImage child, or this object destroys itself if there
 * is no texture. A touch fetches the promotional link and dispatches OnCrosspromotionPressed when
 * the link is not empty. OpenUrlLink opens the last fetched link.
 */
using UnityEngine;



public class ScreenPromotionScript : DispatchingMonoBehaviour
{
	CrossPromotionScript crossPromotionScript;

	enum ScreenState { SCREENEMPTY, SCREENFULL, };
	ScreenState state;

	string urlLink = string.Empty;

	void Start ()
	{
		state = ScreenState.SCREENEMPTY;
		crossPromotionScript = (CrossPromotionScript)FindObjectOfType( typeof( CrossPromotionScript ) );
		LoadingAnimation(true);
	}
	
	void Update ()
	{
		// Once the image is shown, the state leaves SCREENEMPTY and this stops reloading.
		if (crossPromotionScript != null && crossPromotionScript.hasLoaded && state == ScreenState.SCREENEMPTY)
		{
			LoadImage();
		}
	}

	void OnTouch( UnityInputDetectorTouch t )
	{
		if (crossPromotionScript != null)
		{
			urlLink = crossPromotionScript.GetPromotionalLink();
		}
		if (urlLink != null && urlLink != string.Empty)
		{
			DispatchMessage( "OnCrosspromotionPressed", null );
		}
	}

	public void OpenUrlLink()
	{
		Debug.Log("Display Link: " + urlLink);
		Application.OpenURL(urlLink);
	}

	void LoadImage()
	{
		Texture2D promotionalTexture = crossPromotionScript.GetPromotionalTexture();
		if (promotionalTexture != null)
		{
			// Children are found by path under this object's name.
			GameObject imageGameObj = GameObject.Find( name + "/PromotionalImage" );
			// Setting sharedMaterial changes every renderer that shares this material.
			imageGameObj.renderer.sharedMaterial.mainTexture = promotionalTexture;
			LoadingAnimation(false);
			imageGameObj.renderer.enabled = true;
			state = ScreenState.SCREENFULL;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	
	void LoadingAnimation(bool turnOn)
	{
		GameObject animGameObj = GameObject.Find( name + "/LoadingImage" );
		if (turnOn)
		{
			Debug.Log("PlayAnimation");
			animGameObj.renderer.enabled = true;
			animGameObj.GetComponent<tk2dAnimatedSprite>().Play();
		}
		else
		{
			Debug.Log("StopAnimation");
			animGameObj.renderer.enabled = false;
		}
	}
	
	public bool IsLoaded()
	{
		if (state == ScreenState.SCREENEMPTY)
		{

			return false;
		}
		return true;

	}
}
