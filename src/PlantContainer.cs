/*
 * Shows a baby-plant sprite for a fruit type and records whether the plant has been watered.
 * WaterThePlant turns off this object's collider and sets the watered flag.
 */
using UnityEngine;

public class PlantContainer : MonoBehaviour
{
	private GameObject babyPlant;
	private bool isWatered;
	private FruitType type;
	
	void Start()
	{
		// babyPlant is assigned only here, so SetType needs Start to have run first.
		babyPlant = transform.FindChild("babyplant").gameObject;
	}

	void Update()
	{
	}

	public bool IsPlantWatered()
	{
		return isWatered;
	}
	
	public void SetType(FruitType _type)
	{
		type = _type;
		// For example, a type that prints as X gives the sprite name "BabyX".
		string spritename = "Baby"+type.ToString();
		
		tk2dSprite sprite = babyPlant.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(spritename);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("Container is collided");
	}

	public void WaterThePlant()
	{
		transform.collider.enabled = false;
		PlayGrowFruitAnimation();
		isWatered = true;
	}
	
	void PlayGrowFruitAnimation()
	{
	}
}
