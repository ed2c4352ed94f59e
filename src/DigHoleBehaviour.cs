/*
 * Turns side-to-side pointer motion over a hole into digging. Each 0.4 s of qualifying motion
 * bursts mud and moves the hole sprite on by one frame, and reaching the last frame ends the dig
 * and notifies the step. OnTouch, routed from the TouchPoint child's input detector, starts the
 * drag; Update checks pointer distance and horizontal motion; OnTouchReleaseAnywhere stops it.
 * Once finished, the touch point's collider is off and the finished flag blocks further digging.
 */
using UnityEngine;

public class DigHoleBehaviour : MonoBehaviour {
    private const float MAXDIGTIMER     =   1.5f;
    /// <summary>
    /// Seconds of qualifying motion needed for each dig tick.
    /// </summary>
    private const float FINGERMOVETIMER =   0.4f;

    private Game3Step1 game3Step1;

    private Transform mudEmitter;
    private Transform touchPoint;
    private Transform starsEmitter;

    private tk2dAnimatedSprite aniSprite;

    /// <summary>
    /// Index into the dig clip, starting at 0 and advanced by one on each tick.
    /// </summary>
    private int	currentFrame;

    private float showMudTimer;

    private float distance;

    private float digTimer;

    private string myName;

    private bool finished; 

    private bool isDraging;

	// Use this for initialization
	void Start () {
        game3Step1  =   (Game3Step1)FindObjectOfType(typeof(Game3Step1));
        
        aniSprite   =   GetComponent<tk2dAnimatedSprite>();

        mudEmitter  =   transform.Find("Mud");

        starsEmitter = transform.Find("Stars");

        touchPoint  =   transform.FindChild("TouchPoint");
        if(touchPoint != null)  {
            touchPoint.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update () {
        if(isDraging && !finished)  {
            Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
            // Copying the emitter's depth makes the distance check depend only on x and y.
            pos.z = mudEmitter.transform.position.z;

            distance = Vector3.Distance(pos, this.transform.position);

            // The pointer only counts within 0.18 world units of the hole's centre.
            if(distance <= 0.18f)   {
                // Only a horizontal mouse delta beyond ±0.2 in a frame adds time; slower motion
                // leaves the timers unchanged.
                if(Input.GetAxis("Mouse X") > 0.2f || Input.GetAxis("Mouse X") < -0.2f) {
                    IncreaseAllTimer();
                }
                if(showMudTimer > FINGERMOVETIMER)  {
                    // The timer is reset to 0 rather than reduced by the threshold, so time beyond
                    // 0.4 s is dropped.
                    showMudTimer = 0;

                    ShowMudEmitter();
                    
                    ChangeHoleSpriteFrame();
                }
            }
        }
    }

    void OnTouch(UnityInputDetectorTouch touch) {
        myName = this.name;

        isDraging = true;
    }

    void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)  {
        // The release only counts if this hole stored its own name in OnTouch.
        if (myName == this.name && !finished)   {

            isDraging  =   false;

            myName     =   null;
        }
    }

    void IncreaseAllTimer() {
        digTimer    +=  Time.deltaTime;

        showMudTimer    +=  Time.deltaTime;
    }

    void ShowMudEmitter()   {
        mudEmitter.particleEmitter.emit = true;
        // Emission lasts 0.1 s, a short burst for each tick.
        Invoke("CanceMudEmitter", 0.1f);
    }

    void CanceMudEmitter()  {
        mudEmitter.particleEmitter.emit = false;
    }
    
    void ChangeHoleSpriteFrame()    {
        currentFrame   +=  1;

        aniSprite.Play();

        int frameAmount = aniSprite.CurrentClip.frames.Length;

        // The dig ends when the index reaches the last frame. With 5 frames, the fourth tick
        // reaches index 4 and ends it, and SetFrame still shows that final frame.
        if(currentFrame == frameAmount - 1)  {
            TheDigEnded();
        }

        // Play, SetFrame and then Pause hold the sprite still on the chosen frame.
        aniSprite.SetFrame(currentFrame);

        aniSprite.Pause();
    }

    void TheDigEnded()  {
        isDraging   =   false;

        finished    =   true;

        touchPoint.collider.enabled   =   false;

        ShowStarsEmitter();

        game3Step1.DigFinished();
    }

    void ShowStarsEmitter() {
        starsEmitter.particleEmitter.emit = true;
        Invoke("CanceStarsEmitter", 0.5f);
    }

    void CanceStarsEmitter() {
        starsEmitter.particleEmitter.emit = false;
    }
}
