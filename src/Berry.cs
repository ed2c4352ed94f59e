/*
 * Colours the child sprite red or green from isRipe at start. MakeBerryRipe tweens it from green
 * to red over 0.6 seconds, with iTween calling SetColor by name on each step.
 */
using UnityEngine;

public class Berry : MonoBehaviour
{
	
	public bool isRipe;
	
	private tk2dSprite sprite;
	private Color greenColor = new Color(0.1f,0.9f,0.1f);
	private Color redColor = new Color(0.9f,0.1f,0.1f);

	void Start ()
	{
		sprite = GetComponentInChildren<tk2dSprite>();
		SetColor(isRipe ? redColor : greenColor);
	}

	void Update ()
	{
	
	}

	public void MakeBerryRipe()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", greenColor, "to", redColor, "time", 0.6f, "onupdate", "SetColor")); //bErry permanently red
		isRipe = true;
	}
	
	void SetColor(Color color)
	{
		sprite.color = color;
	}
	
}
