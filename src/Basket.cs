using UnityEngine;

public class Basket : MonoBehaviour {

	/// <summary>
	/// A field initializer runs when the component is constructed, so the carrot must already exist
	/// by then.
	/// </summary>
	GameObject carrot = GameObject.Find ("carrot").gameObject;
	// Use this for initialization
	void Start () {
	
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
