/*
 * Keeps only the plant for the chosen fruit type, destroying the other by its scene-wide name, and
 * grows it in small steps.
 */
using UnityEngine;

public class Plants : MonoBehaviour {

	void Start () {
		GameStepManager manager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		switch (manager.fruitType) {
		case FruitType.Carrot:
			Destroy ( GameObject.Find ("plant_potato") );
			break;
		case FruitType.Potato:
			Destroy ( GameObject.Find ("plant_carrot") );
			break;
		}
	}
	
	void Update () {

	}
	
	public void Grow() {
		// Each call adds 0.05 to the x and y scale and lifts the plant 0.015 units over 0.3 s.
		iTween.ScaleAdd(this.gameObject, new Vector3(0.05f, 0.05f,0), 0.3f);
		iTween.MoveAdd(this.gameObject, new Vector3(0,0.015f, 0), 0.3f);
	}
}
