/*
 * Runs the unwrapping gesture. The first touch always calls MoveToStart and Take2 on the step
 * once. After StartSequence shows the closed wrap, a touch records the pointer's viewport x, and
 * Update measures how far the drag has moved toward the endpoint child. Past 70%, End shows the
 * open wrap, plays sound and dust, starts the fade animation and tells Game2Step2. Start must run
 * before StartSequence, because it caches the wrap objects.
 */
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class Wrap : MonoBehaviour {
    /// <summary>
    /// Gates drag handling; StartSequence sets it and End clears it.
    /// </summary>
    private bool active;
    private bool initialized;

    private GameObject closedWrap;
    private GameObject openWrap;
    private GameObject endPoint;
    private GameObject dust;

    private bool dragging;
    private float dragStartX;

    private Game2Step2 step2;
    /// <summary>
    /// Flag for the first touch, kept separate from active.
    /// </summary>
    private bool taken;

    private Animation fadeout;
    private AudioSource sound;

    void Awake () {
    }

    // Use this for initialization
    void Start () {
		step2 = GameObject.Find("step2").GetComponent<Game2Step2>();
        endPoint = transform.Find("endpoint").gameObject;

        closedWrap = transform.Find("closed").gameObject;
        openWrap = transform.Find("open").gameObject;
        closedWrap.renderer.enabled = false;

        dust = transform.Find("dust").gameObject;
        dust.renderer.enabled = false;
        dust.particleEmitter.emit = false;

        openWrap.renderer.enabled = false;
        
        initialized = true;

        fadeout = openWrap.animation;
        // The fade animation is held at its start until End plays it.
        AnimationHelper.SetToPercentage(fadeout, 0f);

        sound = transform.Find("wrapsound").GetComponent<AudioSource>();
	}

    public void StartSequence() {
        active = true;
        closedWrap.renderer.enabled = true;
    }

    private void Begin() {
        if (!initialized) {
            return;
        }
    }

	private void OnTouch(UnityInputDetectorTouch touch) {
        if (!taken) {
            step2.MoveToStart();
            step2.Take2();
            taken = true;
        }

        if (!active) {
            return;
        }

        dragStartX = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition).x;
        dragging = true;
    }

    private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
        if (!active) {
            return;
        }

        // Only the release of finger 0 ends the drag.
        if (touch.fingerId == 0) {
            dragging = false;
        }
    }

    private void Update() {
        if (dragging) {
            float dragX = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition).x;
            float endX = Camera.mainCamera.WorldToViewportPoint(endPoint.transform.position).x;

            // Progress from the drag start to the endpoint in viewport x. Start 0.2, end 0.8 and
            // pointer 0.65 give 0.75, which is above 0.7, so End fires; dragging the other way
            // gives a negative value and does nothing.
            float percentage = (dragX - dragStartX) / (endX - dragStartX);
            if (percentage >= 0f) {
                if (percentage > 0.7f) {
                    End();
                }
            }
        }
    }

    private void End() {
        sound.audio.Play();

        dragging = false;
        // Clearing both flags means End runs only once.
        active = false;

        closedWrap.renderer.enabled = false;
        openWrap.renderer.enabled = true;
        dust.renderer.enabled = true;
        dust.particleEmitter.Emit();

        fadeout.Play();
        step2.WrapDone();
    }
}
