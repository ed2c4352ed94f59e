/*
 * Empty component; CloudsStep finds Corn children and grows them through their
 * AnimationStepPlayer.
 */
using UnityEngine;

public class Corn : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	
	}
}
