using UnityEngine;

/// <summary>
/// Step placeholder with no behaviour yet.
/// </summary>
public class DigHoleStep : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
		
	// Update is called once per frame
	void Update () {
		
	}
	
	private void PrepareStep()
	{
	}
	
	private void StartStep()
	{
	}
}
