/*
 * Runs a three-scoop digging sequence with a draggable shovel. A touch tweens the shovel to the
 * start of a drag sequence; a touch there makes it follow the pointer while the sequence checks
 * the path; success carries sand to a dump point, grows the pile and repeats. The checking and
 * inPlace flags, together with the collider's enabled state, decide what a touch does. After the
 * third scoop, End sparkles, slides the shovel off the left edge, and OnShovelExit notifies
 * Game2Step1.
 */
using UnityEngine;

public class Shovel : MonoBehaviour {
    private const int showSandIndex = 4;

    public GameObjectDragSequence sequence;
    private bool checking;
    /// <summary>
    /// Set only by OnTween at the end of the trip to the start, and it decides whether a touch
    /// starts a drag or first moves the shovel into place.
    /// </summary>
    private bool inPlace;

    public SandPatch patch;
    private GameObject scoopSand;
    private ParticleEmitter particleEmitter;
    private tk2dAnimatedSprite animatedSprite;

    private AudioSource digsound;
    private AudioSource soilsound;

    /// <summary>
    /// Number of finished scoops; it is passed to DigHole and BuildPile, and reaching 3 ends the
    /// sequence.
    /// </summary>
    private int count;

    private Game2Step1 step1;

    // Use this for initialization
    void Start () {
		step1 = GameObject.Find("step1").GetComponent<Game2Step1>();

        particleEmitter = GetComponentInChildren<ParticleEmitter>();
        particleEmitter.emit = false;
        
        scoopSand = transform.Find("sand").gameObject;
        animatedSprite = transform.Find("AnimatedSprite").GetComponent<tk2dAnimatedSprite>();
        animatedSprite.renderer.enabled = false;
        scoopSand.renderer.enabled = false;

        digsound = transform.Find("sounddig").GetComponent<AudioSource>();
        soilsound = transform.Find("soundsoil").GetComponent<AudioSource>();
	}

    // Update is called once per frame
    void Update() {
        if (checking) {
            // Failure is checked first, so a sequence that reports both failed and completed
            // counts as failed.
            if (sequence.IsSequenceFailed()) {
                ResetWhileDig();
                TweenToStart();
            } else if (sequence.IsSequenceCompleted()) {
                particleEmitter.emit = true;
                
                ResetWhileDig();
                TweenToTarget();
            } else {
                // While the sequence is in progress, the shovel follows the pointer and keeps its
                // own depth.
                Vector3 mousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = transform.position.z;
                
                transform.position = mousePos;
            }
        }
    }

    private void TweenToStart() {
        inPlace = false;
        
        // The first sequence element marks the starting point.
        Vector3 start = sequence.sequence[0].transform.position;
        start.z = transform.position.z;
        
        iTween.MoveTo(gameObject, iTween.Hash("position", start, "speed", 1.5f,
                                              "easetype", "linear",
                                              "oncomplete", "OnTween",
                                              "oncompletetarget", gameObject));
    }

    private void TweenToTarget() {
        // The count rises before DigHole, so the first success passes 1.
        count++;
        patch.DigHole(count);

        digsound.audio.Play();
        inPlace = false;
        scoopSand.renderer.enabled = true;
        
        Vector3 dumpPos = transform.Find("dumptarget").position;
        dumpPos.z = transform.position.z;
        
        iTween.MoveTo(gameObject, iTween.Hash("position", dumpPos, "speed", 1.5f,
                                              "easetype", "linear",
                                              "oncomplete", "DumpEarth",
                                              "oncompletetarget", gameObject));

        Debug.Log("Tweening to Target");
    }

    private void DumpEarth() {
        scoopSand.renderer.enabled = false;
        patch.BuildPile(count);
        
        animatedSprite.renderer.enabled = true;
        
        soilsound.audio.Play();
        animatedSprite.Play();
        
        Debug.Log("Dumping Earth");
        // The delegate is set again on each dump, so PileSize runs once this dump animation
        // finishes.
        animatedSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(PileSize);
    }

	private void OnTouch(UnityInputDetectorTouch touch) {
        // Each touch while not in place calls Take and restarts the tween to the start.
        if (!inPlace) {
            step1.Take();
            TweenToStart();
        } else {
            checking = true;
            // With the collider off, no second OnTouch can arrive during the drag; OnTween turns
            // it back on.
            collider.enabled = false;
            sequence.StartChecking();
        }
    }

    private void ResetWhileDig() {
        checking = false;
        collider.enabled = false;
        sequence.StopChecking();
        
        scoopSand.renderer.enabled = false;
    }

    private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
        // Letting go before the sequence completes cancels the scoop and sends the shovel back to
        // the start.
        if (checking) {
            ResetWhileDig();
            TweenToStart();
        }
	}
    
    private void OnTween() {
        inPlace = true;
        collider.enabled = true;
    }

    private void PileSize(tk2dAnimatedSprite sprite, int clipId) {
        animatedSprite.Stop();
        animatedSprite.renderer.enabled = false;
        particleEmitter.emit = false;
        Debug.Log("Count = " + count);

        // Counts 1 and 2 send the shovel back for another scoop, and 3 ends the sequence.
        if (count < 3) {
            TweenToStart();
        } else {
            End();
        }

    }

    private void End() {
        GameObject.Find("Step1Sparkle").GetComponent<AreaSparkle>().Sparkle();

        checking = false;
        sequence.StopChecking();
        
        scoopSand.renderer.enabled = false;
        
        Debug.Log("sequence complete");
        
        // Screen point (0,0) is the bottom-left corner. Shifting left by 2.5 half-widths, for
        // example 1.0 unit when extents.x is 0.4, places the shovel past the left edge.
        Vector3 exitPos = Camera.mainCamera.ScreenToWorldPoint(Vector3.zero);
        Debug.Log("extents " + collider.bounds.extents.x * 2.5f);

        
        // The collider is enabled only while its bounds are read, then turned off again.
        collider.enabled = true;
        exitPos.x -= collider.bounds.extents.x * 2.5f;
        collider.enabled = false;
        
        exitPos.y = transform.position.y;
        exitPos.z = transform.position.z;
        
        
        iTween.MoveTo(gameObject, iTween.Hash("delay", 0.5f, "position", exitPos, "speed", 2f,
                                              "easetype", "linear",
                                              "oncomplete", "OnShovelExit",
                                              "oncompletetarget", gameObject));
    }

    private void OnShovelExit() {
        step1.ShovelDone();
    }
}
