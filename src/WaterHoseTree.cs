/*
 * Grows a tree while a hose sprays its target. Start keeps the tree and fruit objects for the
 * GameStepManager's fruit type, destroys the others, and holds the tree animation on its first
 * frame at speed 0. Each frame, Update grows the tree and plays water and sound when the spray
 * area is within 0.5 units of the target on both axes and the hose is held, which WaterHose
 * reports through Toggle. When the tree animation stops playing, the fruit animation plays,
 * Game2Step5 is told, and this component disables itself.
 */
using UnityEngine;

public class WaterHoseTree : MonoBehaviour {
    private bool hit;
    private Animation animation;
    private Animation fruitgrow;
    private AudioSource growSound;

    private AudioSource SoundWater;

    /// <summary>
    /// Set once the spray timer passes its threshold; after that, leaving the target fades the grow
    /// sound and freezes the tree.
    /// </summary>
    private bool targetReached;
    private GameObject target;
    private GameObject spray;
    private bool InTrigger;

    // Use this for initialization
    void Start () {
        target = transform.Find("targetarea").gameObject;
        spray = GameObject.Find("sprayarea").gameObject;
        
        SoundWater = GameObject.Find("hose").GetComponentInChildren<AudioSource>();
        growSound = GameObject.Find("SoundBiggrow").GetComponent<AudioSource>();

        GameObject tree = null;

        GameStepManager gameStepManager = (GameStepManager)FindObjectOfType(typeof(GameStepManager));
        // Each of the four fruit types picks a tree and fruit, destroys the other objects, and
        // records whether the normal tree is used.
        switch (gameStepManager.fruitType) {
            case FruitType.Apple:
                tree = transform.Find("normaltree").gameObject;
                fruitgrow = transform.Find("apple").GetComponent<Animation>();
                TryDestroy("orange");
                TryDestroy("banana");
                TryDestroy("coconut");
                TryDestroy("palmtree");
                normalTree = true;
                break;

            case FruitType.Orange:
                tree = transform.Find("normaltree").gameObject;
                fruitgrow = transform.Find("orange").GetComponent<Animation>();
                TryDestroy("apple");
                TryDestroy("banana");
                TryDestroy("coconut");
                TryDestroy("palmtree");
                normalTree = true;
                break;

            case FruitType.Banana:
                tree = transform.Find("palmtree").gameObject;
                fruitgrow = transform.Find("banana").GetComponent<Animation>();
                TryDestroy("orange");
                TryDestroy("apple");
                TryDestroy("coconut");
                TryDestroy("normaltree");
                normalTree = false;
                break;

            case FruitType.Coconut:
                tree = transform.Find("palmtree").gameObject;
                fruitgrow = transform.Find("coconut").GetComponent<Animation>();
                TryDestroy("orange");
                TryDestroy("banana");
                TryDestroy("apple");
                TryDestroy("normaltree");
                normalTree = false;
                break;
        }

        // The fruit animation is held at its start until the tree has finished.
        AnimationHelper.SetToPercentage(fruitgrow, 0f);

        tree.transform.localPosition = Vector3.zero;
        animation = tree.animation;

        // Play followed by Sample applies the first frame at once, and speed 0 keeps it there.
        animation.Play();
        animation.Sample();
        SetPlaySpeed(0f);

        Toggle(false);

        growSound.GetComponent<AudioVolumeControl>().SetRelativeVolume(0f);
        growSound.audio.loop = false;
        growSound.audio.Stop();
	}

    private void TryDestroy(string name) {
        Transform obj = transform.Find(name);
        if (obj != null) {
            Destroy(obj.gameObject);
        }
    }

    public void Toggle(bool on) {
        collider.enabled = on;
        // mouseDown holds whether the hose is held, which Update requires before growing.
        mouseDown = on;
    }

    /// <summary>
    /// Seconds spent spraying on the target, added in FixedUpdate while counttime is set.
    /// </summary>
    private float targettimer;
    private bool counttime;

	void FixedUpdate () {
        if(counttime) {
            targettimer += Time.deltaTime;
        }

        // The normal tree needs 1 s and the palm tree 1.5 s. Update sets counttime again whenever
        // the spray is on target, so the timer can keep rising past these values.
        if(targettimer >= 1f && normalTree) {
            targetReached = true;
            counttime = false;
        } else if(targettimer >= 1.5f) {
            targetReached = true;
            counttime = false;
        }
	}


    private bool mouseDown;

    private bool normalTree;

    /// <summary>
    /// Allows one Play and FadeIn per spraying run, and FadeOut re-arms it.
    /// </summary>
    private bool allowPlayGrowSound = true;

    // Update is called once per frame
    void Update () {
        float distancex = target.transform.position.x - spray.transform.position.x;
        float distancey = target.transform.position.y - spray.transform.position.y;

        // This is a box test. Target (2.0, 1.0) and spray (2.3, 0.6) give dx -0.3 and dy 0.4, both
        // inside ±0.5, so growth runs if the hose is held.
        if (distancex < 0.5f && distancex > -0.5f && distancey < 0.5f && distancey > -0.5f && mouseDown == true) {
            SetPlaySpeed(1f);
            counttime = true;
            GameObject.Find("hose").GetComponentInChildren<ParticleEmitter>().emit = true;
            if (!SoundWater.isPlaying) {
                SoundWater.Play();
            }

            PlayGrowSound();
        } else if (targetReached) {
            //Rain Stop.
            FadeOut();
            SetPlaySpeed(0f);
            GameObject.Find("hose").GetComponentInChildren<ParticleEmitter>().emit = false;
            SoundWater.Pause();
        } else {
            //Rain Stop.
            GameObject.Find("hose").GetComponentInChildren<ParticleEmitter>().emit = false;
            SoundWater.Pause();
        }
        
        // Speed 0 does not stop the animation, so this only fires once the tree clip has really
        // finished. Disabling the component then ends these updates.
        if (!animation.isPlaying) {
            Game2Step5 game = (Game2Step5) FindObjectOfType(typeof(Game2Step5));
            
            SetPlaySpeed(1f);
            fruitgrow.Play();
            game.TreeGrown();
            
            Toggle(false);
            enabled = false;
        }
    }

    private void FadeOut() {
        allowPlayGrowSound = true;

        growSound.GetComponent<AudioVolumeControl>().FadeOut(0.25f, false);
        // Pauses after 0.5 s, twice the fade time; PlayGrowSound cancels this if spraying starts
        // again.
        Invoke("StopGrowSound", 0.5f);
    }

    private void StopGrowSound() {
        growSound.audio.Pause();
    }

    private void ReachTarget() {
        targetReached = true;
    }

    private void PlayGrowSound() {
        if (allowPlayGrowSound) {
            allowPlayGrowSound = false;

            CancelInvoke("StopGrowSound");

            growSound.audio.Play();
            growSound.GetComponent<AudioVolumeControl>().FadeIn(0.5f);
        }
    }

    private void SetPlaySpeed(float speed) {
        // Iterating an Animation yields its states; setting speed on every one freezes or resumes
        // the whole tree.
        foreach (AnimationState state in animation) {
            state.speed = speed;
        }
    }
}
