/*
 * Holds a step's id, camera and whether it transitions.
 */
using UnityEngine;

public class GameStepInfo : MonoBehaviour {
	public int id;
	public Camera camera;
	
	public bool doTransition = true;
	
	private void Start(){
	}
}
