/*
 * Resets the static wateredNum shared by every instance, then looks up the step, the jug, its own
 * water child and the scene's Water emitter, and sets the tomatoTree animation back to its start
 * through AnimationHelper.
 */
using UnityEngine;

public class Step4SproutBehaviour : MonoBehaviour {

	Game3Step4 game3Step4;
	Transform water;
	static int wateredNum = 0;
	bool treeGrowedPlaying = false;
	bool treeGrowed = false;

	public Transform tomatoTree;

	const int maxTreeNum = 2;					//番茄树最大数量
	ParticleEmitter waterEmitter;
	JugBehaviour jug;

	public Transform tree;

	// Use this for initialization
	void Start () {
		wateredNum = 0;
		game3Step4 = GameObject.FindObjectOfType(typeof(Game3Step4)) as Game3Step4;
		jug = GameObject.FindObjectOfType(typeof(JugBehaviour)) as JugBehaviour;
		water = transform.Find ("water");
		waterEmitter = GameObject.Find("Water").GetComponent<ParticleEmitter>();													//<---Find Game3Step4script
		AnimationHelper.SetToPercentage (tomatoTree.animation, 0f);
	}
	// Update is called once per frame
	void Update () {}
}
