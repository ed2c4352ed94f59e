/*
 * Plays the closing celebration: the chosen animal pops out of the filled basket, moves to its
 * starting spot, then triggers confetti and a cheer before the step is reported finished. Start
 * picks the animal from GameStepManager (Bear if there is none), queues only that animal's sprite
 * collection and keeps its own camera off. HandOverBasketControlAndShow receives the basket, maps
 * it into this camera's space, parents it to the animal and starts the pop-in. Update waits for
 * the pop-in to end, then Invoke calls chain MoveToCenter, OnTween and ToShop.
 */
using System.Collections.Generic;

using UnityEngine;

public class EndSequence : MonoBehaviour {

    

    public tk2dSpriteCollectionData bearCollection;

    public tk2dSpriteCollectionData cowCollection;

    public tk2dSpriteCollectionData elephantCollection;

    public tk2dSpriteCollectionData monkeyCollection;

    public tk2dSpriteCollectionData raccoonCollection;



    /// <summary>
    /// Holds one entry for each of the five animals and none for AnimalType.None, so Start swaps
    /// None for Bear before any lookup.
    /// </summary>
    private Dictionary<AnimalType, tk2dSpriteCollectionData> animalType2Collection;

    /// <summary>
    /// Happy sounds are found as named children in Start; only the one for animalType is played,
    /// after the pop-in ends.
    /// </summary>
    private Dictionary<AnimalType, AudioSource> animalHappySound;



    private GameObject animal;

    

    /// <summary>
    /// Starts at None; HandOverBasketControlAndShow sets PoppingIn, the only state Update acts on,
    /// and the later states only record progress.
    /// </summary>
    private State state;

    private enum State {

        None,

        PoppingIn,

        AtBasket,

        MovingToCenter,

        AtCenter

    }

    private Camera ownCamera;

    private Vector3 basketPosition;

    private Vector3 centerPosition;

    private GameObject basket;



    private tk2dSprite sprite;



    private AnimalType animalType;



    private AudioSource animalCheer;



    // Use this for initialization

    void Start () {

        animalType2Collection = new Dictionary<AnimalType, tk2dSpriteCollectionData>();



        animalType2Collection[AnimalType.Bear] = bearCollection;

        animalType2Collection[AnimalType.Cow] = cowCollection;

        animalType2Collection[AnimalType.Elephant] = elephantCollection;

        animalType2Collection[AnimalType.Monkey] = monkeyCollection;

        animalType2Collection[AnimalType.Raccoon] = raccoonCollection;



        animalHappySound = new Dictionary<AnimalType, AudioSource>();

        animalHappySound[AnimalType.Bear] = transform.Find("SoundBearHappy").audio;

        animalHappySound[AnimalType.Cow] = transform.Find("SoundCowHappy").audio;

        animalHappySound[AnimalType.Elephant] = transform.Find("SoundElephantHappy").audio;

        animalHappySound[AnimalType.Monkey] = transform.Find("SoundMonkeyHappy").audio;

        animalHappySound[AnimalType.Raccoon] = transform.Find("SoundRaccoonHappy").audio;



        animalCheer = transform.Find("SoundCheer").audio;



        tk2dTextureLoader loader = transform.Find("textureloader").GetComponent<tk2dTextureLoader>();

        GameStepManager gameStepManager = UnityObjectHelper.FindObjectByType<GameStepManager>();

        animalType = AnimalType.None;

        if (gameStepManager != null)

        {

            animalType = gameStepManager.animalType;

        }

        if (animalType == AnimalType.None)

        {

            animalType = AnimalType.Bear;

        }

        // Only the chosen animal's collection is queued on the loader.
        loader.AddLoad(animalType2Collection[animalType]);



        ownCamera = transform.Find("camera").camera;

        // The camera stays off until a basket is handed over.
        ownCamera.enabled = false;



        animal = transform.Find("animal").gameObject;



        sprite = transform.Find("animal/animalpoint").GetComponent<tk2dSprite>();



        // The collection is switched using sprite 0, then the sprite named "animal" replaces it.
        sprite.SwitchCollectionAndSprite(animalType2Collection[animalType], 0);

        //Animation system wants it to be named the same as the parent object.

        sprite.spriteId = sprite.GetSpriteIdByName("animal");



        // Taken before the animal is moved onto the basket; MoveToCenter tweens the animal back to
        // this point.
        centerPosition = animal.transform.position;

        // Rewinds this object's own animation to its start; MoveToCenter plays it later.
        AnimationHelper.SetToPercentage(animation, 0f);

        ToggleConfetti(false);



        // Without a GameStepManager the scene runs standalone: its own camera is tagged MainCamera
        // and the scene object endsequencetestbasket is handed over at once.
        if (UnityObjectHelper.FindObjectByType<GameStepManager>() == null)

        {

            ownCamera.tag = "MainCamera";

            HandOverBasketControlAndShow(GameObject.Find("endsequencetestbasket"));

        }

    }



    // Update is called once per frame

    void Update () {

        switch (state)

        {

            case State.PoppingIn:

                // Polls each frame until the animal's pop-in animation stops.
                if (!animal.animation.isPlaying)

                {

                    state = State.AtBasket;

                    animalHappySound[animalType].Play();

                    // Invoke works by method name, so renaming MoveToCenter breaks this call
                    // without a compile error.
                    Invoke("MoveToCenter", 1.5f);

                }

                break;



        }

    }



    private void MoveToCenter()

    {

        //iTween the animal to the middle

        state = State.MovingToCenter;

        animation.Play();



        iTweenParams param = new iTweenParams();

        param.position = centerPosition;

        param.time = 1.5f;

        param.easeType = iTween.EaseType.easeOutCubic;

        param.onCompleteTarget = gameObject;

        // iTween calls OnTween on this object by name when the 1.5-second move ends.
        param.onComplete = "OnTween";



        iTween.MoveTo(animal, param.ToHash());



    }



    private void OnTween()

    {

        state = State.AtCenter;

        ToggleConfetti(true);

        // Confetti and cheer run for 3 seconds before control goes back to the step manager.
        Invoke("ToShop", 3f);

    }



    private void ToShop()

    {

        // StepComplete starts the next step, or loads the end scene once no steps are left.
        UnityObjectHelper.FindObjectByType<GameStepManager>().StepComplete();

    }



    public void HandOverBasketControlAndShow(GameObject _basket)

    {

        basket = _basket;



        // Camera.mainCamera is the camera tagged MainCamera, which GameStepManager tags as its
        // own; this camera is used only if none exists.
        Camera cameraToUse = Camera.mainCamera;

        if (Camera.mainCamera == null)

        {

            cameraToUse = ownCamera;

        }



        //Convert the basket's values into this cameras equaly distant space.

        Vector3 screenSpace = cameraToUse.WorldToScreenPoint(basket.transform.position);

        // The screen point keeps its depth from cameraToUse, so the basket lands at the same
        // screen spot and distance in front of this camera.
        Vector3 differentCameraWorldSpace = ownCamera.ScreenToWorldPoint(screenSpace);



        //Place it at the animals z-depth

        //Should compensate for different z-depths

        basket.transform.position = Vector3Helper.ModifyZ(differentCameraWorldSpace, animal.transform.position.z);

        //Adjust so that animalpoint align with the animal

        Transform animalPointTransform = basket.transform.Find("animalpoint");

        if (animalPointTransform == null)

        {

            throw new System.Exception("Your basket does not contain an animalpoint!");

        }

        GameObject animalPoint = animalPointTransform.gameObject;

        Vector3 animalPointDepth = animalPoint.transform.localPosition;

        // The basket moves back by the animalpoint's local z, then the animal is placed at basket
        // plus that offset, added directly without the basket's rotation or scale. Example: offset
        // (0.2, 0.5, -1) with the basket at z 5 puts the basket at z 6 and the animal at z 5, its
        // original depth.
        basket.transform.position -= new Vector3(0, 0, animalPointDepth.z);



        animal.transform.position = basket.transform.position + animalPointDepth;



        // Parenting makes the basket follow the animal through the pop-in and the move.
        basket.transform.parent = animal.transform;



        ownCamera.enabled = true;

        state = State.PoppingIn;

        animal.animation.Play();

    }



    private void ToggleConfetti(bool on)

    {

        if (on)

        {

            PlayCheer();
        }

        // Emitters are looked up on every call; enabling or disabling each one starts or stops its
        // particles.
        ParticleEmitter[] emitters = transform.Find("confettirain").GetComponentsInChildren<ParticleEmitter>();

        foreach (ParticleEmitter e in emitters)

        {

            e.enabled = on;


        }

    }

    private void PlayCheer()

    {

        animalCheer.Play();

    }



}
