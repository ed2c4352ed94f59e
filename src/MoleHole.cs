using UnityEngine;

/// <summary>
/// The isMoleInside flag is never read.
/// </summary>
public class MoleHole : MonoBehaviour {
	public bool isMoleInside = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
