/*
 * Controls a flying mud object under a PileBehaviour parent: Start hides its Sprite child, the
 * show and play methods let the pile reveal and animate it, and GoToEnd passes the call back to
 * the pile.
 */
using UnityEngine;

public class FlyMudBehaviour : MonoBehaviour {
    private Transform sprite;
    private PileBehaviour pile;

	// Use this for initialization
	void Start () {
        sprite = transform.Find("Sprite");

        pile    =   transform.parent.GetComponent<PileBehaviour>();

        IsAppearSprite(false);
    }

    // Update is called once per frame
    void Update () {
        
	}

    public void IsAppearSprite(bool isShow)    {
        sprite.renderer.enabled = isShow;
    }

    public void PlayAnimation()  {
        transform.animation.Play();
    }

    void GoToEnd() {
        pile.GoToEnd();
    }
}
