/*
 * Lets the player drag a hose while a WaterHoseTree decides whether the spray hits its target.
 * OnTouch stores the grab offset, switches the tree's hold state on, removes the hint hand the
 * first time, and starts dragging. Update follows the pointer with that offset and keeps y at or
 * below a barrier object, and release ends the drag and switches the tree off. MoveOut turns off
 * dragging and slides the hose below the screen, and OnTweenOut then hides it.
 */
using UnityEngine;

public class WaterHose : MonoBehaviour {
    public PandaHand hand;
    public GameObject targetArea;

    private ParticleEmitter emitter;
    private WaterHoseTree tree;

    private bool dragging;
    /// <summary>
    /// Hose position minus pointer position at the grab, so the hose keeps its place relative to
    /// the finger instead of jumping.
    /// </summary>
    private Vector3 offset;

    // Use this for initialization
    void Start () {
        tree = (WaterHoseTree) FindObjectOfType(typeof(WaterHoseTree));

        emitter = transform.Find("particles").particleEmitter;
        emitter.emit = false;
    }

    // Update is called once per frame
    void Update () {
        if (dragging) {
            Vector3 mousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0f;
            
            Vector3 barrier = GameObject.Find("barrier").transform.position;
            Vector3 pos = transform.position;
            
            // Only x and y come from the pointer; z stays the hose's own, because the offset's z
            // is 0 from OnTouch.
            pos.x = mousePos.x;
            pos.y = mousePos.y;

            pos += offset;
            // The hose can never rise above the barrier's y.
            if (pos.y >= barrier.y) {
                pos.y = barrier.y;
            }

            transform.position = pos;
        }
    }

	private void OnTouch(UnityInputDetectorTouch touch) {
        Vector3 mousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = transform.position.z;

        offset = transform.position - mousePos;

        tree.Toggle(true);

        collider.enabled = false;

        if (hand != null) {
            hand.Take();
            // Clearing the field means the hand is only taken on the first grab.
            hand = null;
        }

        dragging = true;
        transform.position = mousePos + offset;
    }

    private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
        dragging = false;
        tree.Toggle(false);
        collider.enabled = true;

        emitter.emit = false;
    }

    public void MoveOut() {
        GetComponent<Drag>().StopDragging();
        GetComponent<Drag>().enabled = false;
        
        collider.enabled = false;
        
        emitter.emit = false;

        // Viewport (0,0) is the bottom-left corner; subtracting two half-heights moves the hose a
        // full height below the screen.
        Vector3 exitPos = Camera.mainCamera.ViewportToWorldPoint(Vector3.zero);
        collider.enabled = true;
        exitPos.y -= collider.bounds.extents.y * 2;
        collider.enabled = false;

        exitPos.x = transform.position.x;
        exitPos.z = transform.position.z;
        
        iTween.MoveTo(gameObject, iTween.Hash("position", exitPos, "time", 1.5f,
                                              "oncomplete", "OnTweenOut",
                                              "oncompletetarget", gameObject));
    }
    
    private void OnTweenOut() {
        GetComponent<UnityInputDetectorBehaviour>().enabled = false;
        transform.Find("sprite").renderer.enabled = false;
    }
}
