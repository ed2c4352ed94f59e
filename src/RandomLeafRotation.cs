/*
 * On start, places the child YellowLeaf at a random local offset of up to 0.1 in x and y, and
 * turns it to a random world z angle between -90 and 90 degrees.
 */
using UnityEngine;

public class RandomLeafRotation : MonoBehaviour {

	private Transform yellowLeaf;

	void Start (){
		yellowLeaf = transform.Find("YellowLeaf");
		RandomRotation();
	}

	void Update (){
	
	}

	private void RandomRotation (){
		Vector3 temp = yellowLeaf.localPosition;
		temp.x = Random.Range(-0.1f,0.1f);
		temp.y = Random.Range(-0.1f,0.1f);
		yellowLeaf.transform.localPosition = temp;
		float rotationZ = Random.Range(-90.0f,90.0f);
		yellowLeaf.transform.eulerAngles = new Vector3(0.0f, 0.0f, rotationZ);
	}
}
