/*
 * Declares a sprite array and colour counters; its Start is empty.
 */
using UnityEngine;

public class colorchange : MonoBehaviour
{
	private tk2dSprite[] sprites;
	
	public float cloudcount;
	private float colorid;
	private float newcolorid = 0.2f;

	void Start()
	{
	}
}
