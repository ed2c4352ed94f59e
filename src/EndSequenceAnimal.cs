/*
 * Loads the end-sequence prefab for the current animal from Resources, attaches it at the child
 * named point, and plays this object's animation once when GameStepManager reports its last step.
 */
using UnityEngine;



public class EndSequenceAnimal : MonoBehaviour {



	private GameObject graphic;

	private GameStepManager manager;

	private bool played;

	private void Awake () {



	}



	// Use this for initialization

	private void Start () {

		manager = FindObjectOfType( typeof( GameStepManager ) ) as GameStepManager;

		string animalName = manager.animalType.ToString().ToLower();

		// The path comes from the lowercased enum name, so Bear gives endsequence/endsequencebear.
		GameObject prefab = Resources.Load("endsequence/endsequence" + animalName) as GameObject;

		graphic = Instantiate( prefab ) as GameObject;

		graphic.transform.parent = transform.Find( "point" );

		graphic.transform.localPosition = Vector3.zero;

	}

	

	// Update is called once per frame

	private void Update () {

		if ( !played && manager.IsAtLastStep() ) {

			played = true;

			transform.animation.Play();

		}

	}

}
