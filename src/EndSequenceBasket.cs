/*
 * Tracks the end-sequence fruit pieces that have not yet landed in the basket. Each piece
 * registers itself from its Start. A piece leaves the list when it enters the trigger or falls
 * off-screen. When the count reaches the allowed leftover, the basket is handed once to
 * EndSequence.
 */
using System.Collections.Generic;

using UnityEngine;



public class EndSequenceBasket : MonoBehaviour {

	
	private GameStepManager manager;

	/// <summary>
	/// Created in Awake so pieces registering from their own Start find it ready.
	/// </summary>
	private List< EndSequenceFruitPiece > remaining;

	private AudioSource fruitInBasketSound;

	private bool complete;



	public int allowedRemaining;



	private bool waitingForDrop;

	private bool played;



	private void Awake ()

	{

		remaining = new List< EndSequenceFruitPiece >();

	}

	

	private void Start()
	{

		manager = FindObjectOfType( typeof( GameStepManager ) ) as GameStepManager;

		fruitInBasketSound = transform.Find("FruitInBasketSound").GetComponent<AudioSource>();

	}

	

	public void RegisterFruitPiece( EndSequenceFruitPiece piece )

	{

		remaining.Add( piece );

	}



	private void Update ()

	{

		if ( !played && manager.IsAtLastStep() ) {

			played = true;

		}

	}
	

	public void FruitPieceFell( EndSequenceFruitPiece piece )

	{

		remaining.Remove( piece );

		CheckComplete();

	}
		

	private void OnTriggerEnter( Collider c ) {

		EndSequenceFruitPiece piece = c.gameObject.GetComponent<EndSequenceFruitPiece>();

		

		// The membership test filters out colliders that are not pieces and pieces already
		// counted, so a piece is counted only once.
		if ( IsPieceRemaining( piece ) ) {

			piece.StopDrag();



			fruitInBasketSound.Play();

			

			

			remaining.Remove( piece );



			piece.transform.parent = transform;



			CheckComplete();

			BasketBumpMove.BumpBasket( gameObject );

		}

	}



	private void CheckComplete()

	{

		Debug.Log("remaining cound " + remaining.Count);

		if ( complete ) {

			return;

		}



		int leftCount = 0;

		if (manager.fruitType == FruitType.StrawBerry)

		{

			// Strawberries may leave 7 pieces behind, while every other fruit must have none left;
			// for example, 10 strawberry pieces complete once the third one leaves.
			leftCount = 7;

		}

		if ( remaining.Count == leftCount ) {

			complete = true;

			UnityObjectHelper.FindObjectByType<EndSequence>().HandOverBasketControlAndShow(gameObject);

		}

	}



	private void NextStep() {

		GameStepManager manager = FindObjectOfType( typeof( GameStepManager ) ) as GameStepManager;

		manager.StepComplete();

	}

	

	public bool IsPieceRemaining( EndSequenceFruitPiece endSequenceFruitPiece )

	{

		return remaining.Contains( endSequenceFruitPiece );

	}

}
