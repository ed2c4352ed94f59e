using UnityEngine;

/// <summary>
/// Starts the game: the first scene hands over to the shop through the Loader.
/// </summary>
public class IntroManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Loader.LoadShop(false);
	}
	
}
