/*
 * Adds colorChangeRate to the red, green and blue of every tk2dPropertyAnimator in the scene on
 * each call; the default of -0.05 darkens them one step.
 */
using UnityEngine;

public class ColourChange : MonoBehaviour
{
	private tk2dPropertyAnimator[] sprites;
	public float colorChangeRate = -0.05f;
	void Start()
	{
	}
	
	public void ChangeSpritesColor()
	{
		// The scene is searched again on every call, so objects created later are included too.
		sprites = FindObjectsOfType(typeof (tk2dPropertyAnimator)) as tk2dPropertyAnimator[];
		
		foreach (var sprite in sprites)
		{
			Color color = sprite.color;
			color.r = color.r + colorChangeRate;
			color.g = color.g + colorChangeRate;
			color.b = color.b + colorChangeRate;
			
			sprite.color = color;
		}
	}
}
