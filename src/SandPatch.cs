/*
 * Animates digging. DigHole emits dust and shows the hole frame equal to count. BuildPile shows
 * the pile and its dust and tweens the pile's x and y scale to count/3 over one second. For
 * example, count 1 gives about 0.33, and count 3 gives full size.
 */
using UnityEngine;

public class SandPatch : MonoBehaviour {
	
	GameObject patch;
	tk2dAnimatedSprite hole;
	GameObject pile;
	ParticleEmitter pileparticle;
	ParticleEmitter holeparticle;
	
	// Use this for initialization
	void Start () {
	
		pileparticle=transform.Find("piledust").GetComponent<ParticleEmitter>();
		holeparticle=transform.Find("holedust").GetComponent<ParticleEmitter>();
		hole = transform.Find("Hole").GetComponent<tk2dAnimatedSprite>();
		pile = transform.Find("pile").gameObject;
		hole.Play();
		// Paused straight after Play so the hole only changes through SetFrame.
		hole.Pause();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DigHole(int count) {
		holeparticle.Emit();
		hole.SetFrame (count);
	}
	
	public void BuildPile(int count) {
		
		pileparticle.renderer.enabled=true;
		pileparticle.Emit();
		pile.renderer.enabled = true;
		Vector3 target = new Vector3((count/3f), (count/3f), 1);
		iTween.ScaleTo(pile, target, 1.0f);
		
	}
}
