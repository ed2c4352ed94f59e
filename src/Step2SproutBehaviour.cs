/*
 * Handles one planting spot for the seed in step 2. When the seed lands, SetChildRenderer shows
 * the spot's tree and soil, turns off its collider, emits mud for 0.5 seconds with a sparkle, and
 * counts the planting in a counter shared by all spots. At TREECOUNTS (2) plantings it moves the
 * seed to a fixed spot and tells Game3Step2 to go on; before that it asks Game3Step2 to show the
 * panda hand again.
 */
using UnityEngine;

public class Step2SproutBehaviour : MonoBehaviour
{
	
	
	const int TREECOUNTS = 2;
	Transform hole;
	Transform tree;

	Transform soil;
	
	SeedBehaviour seed;

	ParticleEmitter mudEmitter;
	AreaSparkle starEmitter;

	Game3Step2 game3Step2;

	/// <summary>
	/// Static and zeroed in every instance's Start, so a Start that ran after a planting would wipe
	/// that count.
	/// </summary>
	static int treePlantedNum = 0;
	
	// Use this for initialization
	void Start ()
	{
		treePlantedNum = 0;
		game3Step2 = GameObject.FindObjectOfType (typeof(Game3Step2)) as Game3Step2; 				//<---Find Game3Step2script
		mudEmitter = transform.Find ("Mud").GetComponent<ParticleEmitter> ();
		starEmitter = transform.Find("AreaSparkle").GetComponent<AreaSparkle> ();
		seed = GameObject.FindObjectOfType (typeof(SeedBehaviour)) as SeedBehaviour;
		soil = transform.Find ("soil");
		hole = transform.Find ("hole");
		tree = transform.Find ("tree");

		SetRenderer (tree, false);
		SetRenderer (soil, false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void SetRenderer (Transform trans, bool visible)
	{								//Renderer不能关闭collider，所以将白色的Panel分离到Collider物体下，
		trans.renderer.enabled = visible;
	}

	public void DisableCollider ()
	{
		collider.enabled = false; 
	}

	public void SetChildRenderer (bool visible)
	{
		treePlantedNum ++;
		SetRenderer (tree, visible);										//<--当触发机制的时候执行DisableCollider
		SetRenderer (soil, visible);
		DisableCollider ();
		AppearEmitters ();
		// Example: the first planting makes 1 and shows the hand again; the second makes 2 and
		// moves the step on.
		if(treePlantedNum >= TREECOUNTS){
			
			Debug.Log("treePlantedNum:" + treePlantedNum + ",TREECOUNTS:" + TREECOUNTS);
			seed.SetMyPos();									//全种值后Seed浮在Right处，Step2Script停止加测
			game3Step2.GoToNextStep();
		}else{
			ShowHandAgain ();
		}
	}


	void ShowHandAgain ()
	{
		game3Step2.ShowPandaHand ();
	}

	void AppearEmitters ()
	{
		mudEmitter.emit = true;
		starEmitter.Sparkle();
		Invoke ("DisableEmitter", 0.5f);
	}
	
	void DisableEmitter ()
	{
		mudEmitter.emit = false;
	}

	public void PlantEnd ()
	{
		SetRenderer (hole, false);
		SetRenderer (tree, false);
	}
}
