/*
 * Switches one planting spot in step 3 between its looks. SetSpriteFrame hides the hole and moves
 * the soil sprite onto it, held at frame 1. Planted hides the young tree, hole and soil, shows the
 * planted tree and mud picture, and emits mud for 0.5 seconds with a sparkle.
 */
using UnityEngine;

public class Step3SproutBehaviour : MonoBehaviour
{
	ParticleEmitter mudEmitter;
	AreaSparkle starEmitter;
	Transform treeYoung, treePlanted, mudpic;
	tk2dAnimatedSprite soil;
	Transform hole;
	
	// Use this for initialization
	void Start ()
	{
		mudEmitter = transform.Find ("Mud").GetComponent<ParticleEmitter> ();
		starEmitter = transform.Find("AreaSparkle").GetComponent<AreaSparkle> ();
		// The field names cross the child names: treeYoung holds child tree and treePlanted holds
		// child treeYoung.
		treeYoung = transform.Find ("tree");
		treePlanted = transform.Find ("treeYoung");
		hole = transform.Find ("hole");
		soil = transform.Find ("soil").GetComponent<tk2dAnimatedSprite>();
		mudpic = transform.Find ("mudpic");
		mudpic.renderer.enabled = false;
		treePlanted.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Planted ()
	{
		treeYoung.renderer.enabled = false;
		hole.renderer.enabled = false;
		soil.renderer.enabled = false;
		treePlanted.renderer.enabled = true;
		mudpic.renderer.enabled = true;
		AppearEmitters ();
	}

	void AppearEmitters ()
	{
		mudEmitter.emit = true;
		starEmitter.Sparkle();
		Invoke ("DisappearEmitters", 0.5f);
	}
	
	void DisappearEmitters ()
	{
		mudEmitter.emit = false;
	}

	public void SetSpriteFrame ()
	{
		hole.renderer.enabled = false;
		soil.transform.position = hole.position;
		soil.Play();
		soil.SetFrame(1);
		soil.Pause();
	}
}
