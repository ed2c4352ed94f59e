using UnityEngine;

public class LineBehavior : MonoBehaviour {
	private float twinkleTime = 1f;
	private float currentStayTime;
	 tk2dSprite sprite;

	// Use this for initialization
	void Start () {
		sprite = transform.GetComponent<tk2dSprite>();	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
