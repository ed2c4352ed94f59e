using UnityEngine;

public class WindmillBehavior : MonoBehaviour {
	private float rotaZ = 0;
	private float rotateSpeed = 4f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Rotate();
	}

	private void Rotate(){
		rotaZ = rotaZ + Time.deltaTime*rotateSpeed;
		// The angle wraps from 180 back to 0, which makes a visible jump unless the sprite is
		// symmetric under a half turn.
		if(rotaZ > 180){
			rotaZ = 0;
		}
		transform.localRotation = Quaternion.Euler(0,0,rotaZ);
	}
}
