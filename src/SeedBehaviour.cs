using UnityEngine;

public class SeedBehaviour : MonoBehaviour {

	Game3Step2 game3Step2;

	// Use this for initialization
	void Start () 
	{
		game3Step2 = GameObject.FindObjectOfType(typeof(Game3Step2)) as Game3Step2; 				//<---Find Game3Step2script
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	/// <summary>
	/// Touching the seed hands control to Game3Step2 through TakePandaHand.
	/// </summary>
	void OnTouch(UnityInputDetectorTouch touch){
		game3Step2.TakePandaHand ();
	}

	/// <summary>
	/// Parks the seed at local x 3, which the planting step uses once every tree is planted.
	/// </summary>
	public void SetMyPos(){
		transform.localPosition = new Vector3 (3f, 0f, 0f);
	}
}
