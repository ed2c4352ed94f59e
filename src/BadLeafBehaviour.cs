/*
 * Makes a leaf that, when its CutLine child is touched, plays a sound, reports completion to the
 * step and then falls while swaying until it destroys itself. Start caches the step, parent tree
 * and sound, and registers this object as a listener on the cut line's input detector, so touches
 * there arrive at OnTouch here. OnTouch starts two independent tweens: MoveToDead lowers the local
 * y and destroys the object when done, while FloatLeftAndRight keeps restarting a sideways sway
 * until that happens.
 */
using UnityEngine;

public class BadLeafBehaviour : MonoBehaviour {
    private Transform	cutLine;
    private Step6TomatoTreeBehaviour	tree;
    private Game3Step6 step6;
    private AudioSource cutLineSound;

	// Use this for initialization
	void Start () {
        step6 = (Game3Step6) FindObjectOfType(typeof(Game3Step6));

        cutLine	=	transform.FindChild("CutLine");
        // Without a CutLine child no listener is registered, so OnTouch is not routed here from
        // it.
        if(cutLine)	{
            cutLine.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);
        }

        tree = transform.parent.GetComponent<Step6TomatoTreeBehaviour>();

        cutLineSound = transform.Find("CutLineSound").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
        
    }

    void OnTouch (UnityInputDetectorTouch touch) {
        cutLineSound.Play();

        step6.TreeComplete();
        // Turning off the cut line's collider and renderer stops another touch from calling
        // TreeComplete again.
        cutLine.collider.enabled	=	false;
        cutLine.renderer.enabled	=	false;

        MoveToDead();
        FloatLeftAndRight();
        tree.PlayTomatoGrowUpAnimation();
    }

    private void MoveToDead()
    {
        iTween.MoveTo(this.gameObject,iTween.Hash("y",-1.2f,"speed",0.8f,"islocal",true,"easetype",iTween.EaseType.linear,"oncomplete","DestroyMy","oncompletetarget",this.gameObject));
    }

    private void FloatLeftAndRight()
    {
        float fromX = 0.14f;
        float toX = 0.3f;
        // The sideways offset is picked again on every sway cycle, between 0.14 and 0.3 units to
        // the right.
        float moveX = Random.Range(fromX, toX);

        float fromTime = 0.8f;
        float toTime = 1.5f;
        float moveTime = Random.Range(fromTime, toTime);

        iTween.ValueTo(this.gameObject, iTween.Hash("from", this.transform.position.x, "to", this.transform.position.x + moveX, "time", moveTime, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "SetX", "onupdatetarget", this.gameObject));
        // This return tween waits moveTime before it starts, and its oncomplete calls
        // FloatLeftAndRight again with new random values. For example, x goes 1.0 → 1.2 → 1.0 over
        // 2 × 1.1 s, and this repeats until DestroyMy runs.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", this.transform.position.x + moveX, "to", this.transform.position.x, "time", moveTime, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "SetX", "onupdatetarget", this.gameObject, "delay", moveTime, "oncomplete", "FloatLeftAndRight", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Only x is written, so the fall that MoveToDead drives on y is kept.
    /// </summary>
    private void SetX(float val)
    {
        Vector3 mypos = this.transform.position;
        mypos.x = val;
        this.transform.position = mypos;
    }

    private void DestroyMy()
    {
        Destroy(this.gameObject);
    }
}
