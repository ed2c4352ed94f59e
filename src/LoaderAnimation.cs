/*
 * Forwards the loading screen's animation events to the Loader as messages.
 */
using UnityEngine;

public class LoaderAnimation : MonoBehaviour {
	public Loader loader;
	
	public void OnAnimatedIn()
	{
		loader.SendMessage("OnAnimatedIn");
	}
	public void OnAnimatedOut()
	{
		loader.SendMessage("OnAnimatedOut");
	}
}
