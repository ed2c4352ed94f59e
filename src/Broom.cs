/*
 * Handles the broom handed over by the panda. The first touch makes PandaHand take it, once only.
 * The swipe sound plays while the broom is touched and pauses on release. MoveTo sends the broom
 * away.
 */
using UnityEngine;

public class Broom : MonoBehaviour {
	bool taken;
	
	public GameObject pandaHand;
	
	AudioSource Sswipe;//声明音效变量
	
	void Start () {
		Sswipe=GameObject.Find("Sswipe").GetComponent<AudioSource>();//找到并赋值
	}
	
	void Update () {
	}
	/// <summary>
	/// Turns off dragging and the Sphere child's collider so the broom can't be moved again, then
	/// tweens it to position after a one-second delay over one second.
	/// </summary>
	public void MoveTo(Vector3 position) {
		GetComponent<Drag>().enabled = false;
		transform.Find("Sphere").GetComponent<Collider>().enabled = false;
		iTweenParams par = new iTweenParams();
		par.time = 1f;
		par.delay = 1f;
		par.easeType = iTween.EaseType.easeInCubic;
		par.position = position;
		
		iTween.MoveTo(gameObject, par.ToHash ());
		
	}

	void OnTouch(UnityInputDetectorTouch touch) {
		// The taken flag makes sure only the first touch calls Take.
		if(!taken) {
			pandaHand.GetComponent<PandaHand>().Take();
			taken = true;
		}
		
		Sswipe.audio.Play();
		
	}
	
	void OnTouchReleaseAnywhere() {
		Sswipe.audio.Pause();

	}
}
