/*
 * Prepare places five snails: it picks five different random SnailSpots, shows their holes, and
 * spawns monsterPrefab on each at the plant's z, tilted by up to 15° either way.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnailPlant : MonoBehaviour {
	public GameObject monsterPrefab;
	
	public void Prepare() {
		uint uCount = 5;
		SnailSpot[] spots = FindObjectsOfType(typeof(SnailSpot)) as SnailSpot[];
		
		List<SnailSpot> spotList = new List<SnailSpot>(spots);
		
		// Post-decrement runs the body five times, so the scene needs at least five SnailSpots.
		while (uCount-- > 0) {
			SnailSpot snailSpot;
			int rIndex = Mathf2.BetterRandomInt(0, spotList.Count - 1);
			snailSpot = spotList[rIndex];
			// Removing the chosen spot keeps the five picks distinct.
			spotList.RemoveAt(rIndex);
			
			snailSpot.IsRenderHole(true);
			
			GameObject snail = GameObject.Instantiate(this.monsterPrefab) as GameObject;
			Vector3 pos = snailSpot.transform.position;
			pos.z = transform.position.z;
			snail.transform.position = pos;
			snail.transform.parent = snailSpot.transform;
			snail.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-15f, 15f));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
