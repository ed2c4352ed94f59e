/*
 * Planting step. Start holds the hole sprite on frame 3 and keeps only the tree type matching the
 * chosen fruit. StartStep shows the hand with that tree. DraggingTree calls Take when the tree is
 * grabbed and HoleUpdate when it is planted.
 */
using UnityEngine;

public class Game2Step3 : MonoBehaviour {
	FruitType fruitType;
	PandaHand hand;
	bool taken = false;
	tk2dAnimatedSprite hole;
	GameObject trees;
	
	// Use this for initialization
	void Start () {
		hole = transform.Find("Hole").GetComponent<tk2dAnimatedSprite>();	
		// Play followed at once by Pause leaves the animation stopped, so SetFrame alone controls
		// what is shown.
		hole.Play();
		hole.Pause();
		hole.SetFrame(3);
		
		var gameStepManager = FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
		hand = transform.Find("pandahand").GetComponent<PandaHand>();
		fruitType = gameStepManager.fruitType;
		
		Debug.Log("fruit type: " + gameStepManager.fruitType);
		switch (gameStepManager.fruitType) {
		case FruitType.Apple:
		case FruitType.Orange:
			trees = transform.Find("trees/normal").gameObject;
			TryDestroyTree("trees/palm");
			break;
		case FruitType.Banana:
		case FruitType.Coconut:
			trees = transform.Find("trees/palm").gameObject;
			TryDestroyTree("trees/normal");
			break;
		}
	}
	
	void TryDestroyTree(string name) {
		Transform otherTree = transform.Find(name);
		if (otherTree != null) {
			Destroy(otherTree.gameObject);
		}
	}
	
	public void Take() {
		// Only the first grab reaches the hand. Later touches on the tree are ignored here.
		if(!taken)
		{
		hand.Take();
		taken = true;
		}
	}
	
	public void HoleUpdate() {
		hole.SetFrame (4);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PrepareStep() {
		
	}
	
	void StartStep() {
		hand.Show(trees);
	}

}
