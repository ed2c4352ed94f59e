/*
 * Loads the saved language in Awake and looks for a Loader once. If none exists, the first Update
 * plays this object's animation, and only once. If a Loader was found, the animation never plays,
 * because loader is not looked up again.
 */
using UnityEngine;

public class ParentsPage: MonoBehaviour
{
	
	Loader loader;
	
	private bool animationShowed = false;
	
	void Start()
	{
		
	}
	
	void Awake()
	{
		LanguageManager.Load(PersistentStorageManager.data.language);	
		loader = FindObjectOfType(typeof(Loader)) as Loader;
	}

	void Update()
	{
		ShowAnimation();
	}
	
	private void ShowAnimation()
	{
		if(!animationShowed && IsLoadingFinished())
		{
			animationShowed = true;
			this.animation.Play();
		}	
	}
	
	private bool IsLoadingFinished()
	{
		bool isFinished = false;
		
		if(loader == null)
		{
			isFinished = true;
		}
		
		return isFinished;
	}
}
