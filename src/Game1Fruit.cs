using UnityEngine;

/// <summary>
/// Holds a fruit type and its sprite.
/// </summary>
public class Game1Fruit : MonoBehaviour {
	
	public FruitType type;
	public tk2dSprite berrySprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayPlantComeOutAnimation()
	{
	}
}
