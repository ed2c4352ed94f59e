/*
 * Hole-filling step. The hole sprite starts paused on frame 4, and DraggingSandPile moves it
 * forward through FillHole. Start also destroys whichever tree, normal or palm, does not match the
 * fruit type.
 */
using UnityEngine;

public class Game2Step4 : MonoBehaviour {
	FruitType fruitType;
	tk2dAnimatedSprite hole;

	// Use this for initialization
	void Start () {
		
		
		

		hole = transform.Find("Hole").GetComponent<tk2dAnimatedSprite>();	
		hole.Play();
		hole.Pause();
		hole.SetFrame(4);		
		
		var gameStepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		fruitType = gameStepManager.fruitType;
		
		GameObject tree = null;
		
		Debug.Log("fruit type: " + gameStepManager.fruitType);
		switch (gameStepManager.fruitType) {
		case FruitType.Apple:
		case FruitType.Orange:
			tree = transform.Find("trees/normal").gameObject;
			TryDestroyTree("trees/palm");
			break;
		case FruitType.Banana:
		case FruitType.Coconut:
			tree = transform.Find("trees/palm").gameObject;
			TryDestroyTree("trees/normal");
			break;
		}
	}
	
	public void FillHole(int count) {
		// Called with 5, 6 and 7 in turn. The number is used directly as the frame index.
		hole.SetFrame (count);
	}
	
	void TryDestroyTree(string name) {
		Transform otherTree = transform.Find(name);
		if (otherTree != null) {
			Destroy(otherTree.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		
	}
}
