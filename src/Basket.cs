using UnityEngine;

public class Basket : MonoBehaviour {

	GameObject carrot;
	// Use this for initialization
	void Start () {
		carrot = GameObject.Find ("carrot").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// When the carrot hits the basket it jumps to the object named "place".
	/// </summary>
	void OnCollisionEnter(Collision col){
		if(col.collider == carrot.collider){
			GameObject place = GameObject.Find("place");
			carrot.transform.position = place.transform.position;

		}
	}
}
