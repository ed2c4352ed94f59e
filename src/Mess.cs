/*
 * Scatters leaves across the area of its own collider and counts them down as they are swept away.
 * When two leaves remain, it tells Game8Step1 and fades out the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mess : MonoBehaviour {
	
	public GameObject leaves, dirt;
	
	public int totalleaves = 20;
	
	List<GameObject> clutter = new List<GameObject>();
	
	Bounds bounds;
	
	void Start () {
		bounds = collider.bounds;
		// The collider only supplies the spawn area; it is removed once its bounds are read.
		Destroy(collider);
		
	}
	
	void Update () {
	
	}
	
	public void SpawnLeaves() {
		
		for(int i = 0; i < totalleaves; i++) {
			Vector3 euler = transform.rotation.eulerAngles;
			euler.z = Mathf2.BetterRandomInt(0,360);
			Debug.Log(i+ " "+euler.z);
			// Each leaf keeps the Mess rotation except for a random z angle, and is placed at the
			// Mess's depth.
			GameObject go = Instantiate(leaves, newRandomVector(), Quaternion.Euler(euler)) as GameObject;
			clutter.Add(go);
		}
	}
	
	Vector3 newRandomVector() {
		float x = Random.Range(bounds.min.x, bounds.max.x);
		float y = Random.Range(bounds.min.y, bounds.max.y);
		return new Vector3(x,y,transform.position.z);
	}
	
	public void LeafRemoved(GameObject leaf) {
		totalleaves--;
		
		clutter.Remove(leaf);
		// With the default 20 leaves, this fires after 18 removals and runs once, since the count
		// only goes down.
		if(totalleaves == 2) {
			Game8Step1 g8s1 = FindObjectOfType(typeof(Game8Step1)) as Game8Step1;
			g8s1.LeavesRemoved();
			
			foreach(GameObject go in clutter) {
				Animation fader = go.GetComponentInChildren<Animation>();
				fader.Play();
			}
		}
	}
}
