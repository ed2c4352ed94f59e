/*
 * Runs a series of GameStepInfo steps ordered by id and moves its own orthographic MainCamera to
 * each step's camera. Update waits two frames, then collects and sorts the steps, turns off their
 * cameras and listeners, sets up its own camera and marks itself ready. StepComplete takes the
 * next step, sends PrepareStep, tweens or snaps the camera, and sends StartStep on arrival. With
 * no steps left it loads the end scene. Calls that arrive before setup are stored and replayed by
 * Ready.
 */
using System.Collections.Generic;

using UnityEngine;



public class GameStepManager : MonoBehaviour {



	private List<GameStepInfo> steps;

	private GameStepInfo testStep;

	private bool initialized;

	private bool doStepOnStart;

	public FruitType fruitType;

	public AnimalType animalType;



	private GameStepInfo currentStep;



	private float stepWidth;



	private bool active;



	public void DisableView() {

		if ( camera != null ) {

			Destroy( camera );

		}

	}



	public void Reset() {

		active = true;

		doStepOnStart = false;

		steps = null;

		currentStep = null;

		waitFrames = 2;

		initialized =false;

	}



	private void Start () {
	}
	
	/// <summary>
	/// Counted down on each active frame; starting from 2, setup runs on the second Update after
	/// start or Reset.
	/// </summary>
	private int waitFrames = 2;


	private void Update () {

		if ( !active ) {

			return;

		}

		waitFrames--;

		if ( !initialized && waitFrames <= 0 ) {



			FindSteps();

			PrepareCameras();

			Ready();

		}

	}

	

	private void FindSteps() {



		
		GameStepInfo[] iSteps = FindObjectsOfType( typeof( GameStepInfo ) ) as GameStepInfo[];


		steps = new List<GameStepInfo>( iSteps );

		steps.Sort( SortSteps );



		foreach ( GameStepInfo step in steps ) {
			step.camera.enabled = false;

			// Clearing the tags leaves this manager's camera as the only MainCamera that
			// Camera.mainCamera can find.
			step.camera.tag = string.Empty;

			AudioListener listener = step.camera.GetComponent< AudioListener >();
			if ( listener != null ) {

				listener.enabled = false;
			}

		}

	}



	private void PrepareCameras() {

		if ( camera == null ) {

			gameObject.AddComponent< Camera >();
			gameObject.AddComponent< AudioListener >();

		}

		camera.orthographic = true;

		camera.isOrthoGraphic = true;

		camera.orthographicSize = 1;

		camera.tag = "MainCamera";

	}



	private void Ready () {

		initialized = true;

		if ( testStep != null ) {

			testStep.doTransition = false;

			ForceStartStep( testStep );

		}

		else if ( doStepOnStart ) {

			// The first step snaps the camera instead of tweening.
			steps[0].doTransition = false;

			StepComplete();

		}

	}



	public bool IsReady () {

		return initialized;

	}


	public void ForceStartStep( GameStepInfo step ) {

		active = true;

		testStep = step;

		if ( initialized ) {

			int i = steps.IndexOf( step );

			// Drops every step before the forced one, so StepComplete starts it next.
			steps.RemoveRange( 0, i );

			StepComplete();

		}

	}



	private int SortSteps( GameStepInfo a, GameStepInfo b ) {

		if ( a.id > b.id ) {

			return 1;

		}

		else if ( a.id < b.id ) {

			return -1;

		}



		return 0;

	}



	public void StepComplete() {



		if ( !initialized ) {

			doStepOnStart = true;

			return;

		}


		if ( steps.Count > 0 ) {

			currentStep = steps[0];

			steps.RemoveAt( 0 );
			currentStep.gameObject.SendMessage( "PrepareStep" );

			if ( currentStep.doTransition ) {

				object[] param = {

					"easetype", iTween.EaseType.easeOutCubic,

					"position", currentStep.camera.transform.position,

					"time", 1f,

					"oncompletetarget", gameObject,

					"oncomplete","OnTween"

				};

				iTween.MoveTo( gameObject, iTween.Hash( param ) );

			}

			else {

				UnityInputDetectorBehaviour.SetCamera( camera );

				camera.transform.position = currentStep.camera.transform.position;

				camera.transform.rotation = currentStep.camera.transform.rotation;



				OnTween();

			}

		}

		else {

			//the sequence has reached an end

			Loader.LoadEndScene();

			

		}

	}



	/// <summary>
	/// iTween calls this by name when the camera arrives; the no-transition path calls it directly.
	/// </summary>
	private void OnTween() {
		currentStep.gameObject.SendMessage( "StartStep" );
	}



	public bool IsAtLastStep() {

		if ( steps != null ) {

			// True only after the final step has been taken; before setup, steps is null and the
			// result is false.
			return steps.Count == 0;

		}

		return false;

	}

}
