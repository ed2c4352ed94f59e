using UnityEngine;

/// <summary>
/// Marks whether a bug currently uses or is heading to this spot.
/// </summary>
public class FlyTarget : MonoBehaviour
{
	public bool isOccupied;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
