/*
 * Holds one public flag saying whether this spot is taken.
 */
using UnityEngine;

public class BirdPosition : MonoBehaviour
{
	public bool isOccupied = false;

	void Start()
	{
	}

	void Update()
	{
	}
}
