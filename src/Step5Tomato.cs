using UnityEngine;

public class Step5Tomato : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Needs three levels of parents; builds a path from their names.
	/// </summary>
	string GetPath() {
		string result = transform.parent.parent.parent.name;
		result = result + "/" + transform.parent.parent.name;
		result = result + "/" + transform.parent.name;
		return result;
	}
}
