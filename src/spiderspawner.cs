/*
 * Creates two spiders from the Spiders prefab near the camera and starts them 0 and 3 seconds
 * apart. It names them RandomSpider01 and RandomSpider02 so DestroySpiders can find them by name.
 */
using UnityEngine;
using System.Collections.Generic;
public class spiderspawner : MonoBehaviour 
{
	List<GameObject> swarm = new List<GameObject>();
	public GameObject Spiders;
	int totalSpiders = 2;
	Bounds bounds;
	Vector3 lastSpawnPosition;
	Vector3 pos2;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	
	public void DestroySpiders ()
	{
		Destroy(GameObject.Find("RandomSpider01"));
		Destroy(GameObject.Find("RandomSpider02"));
	}
	
	public void SpawnSpiders()
	{
		for (int i = 0; i < totalSpiders;  i ++)
		{
			GameObject tempspider = Instantiate(Spiders, newRandomVector(), transform.rotation) as GameObject;
			swarm.Add(tempspider);
			spider spiderscript = tempspider.GetComponent<spider>();

			if(i == 0)
			{
				tempspider.name = "RandomSpider01";
				spiderscript.InvokeSpider(0f);
			}
			else if (i == 1)
			{
				tempspider.name = "RandomSpider02";
				spiderscript.InvokeSpider(3f);
			}
		}
	}

	Vector3 newRandomVector()
	{
		int randomnumber = Mathf2.BetterRandomInt(-5, 5);
		// Each unit of the random integer adds 0.2 world units of sideways offset from the camera,
		// and z is moved one unit past the camera.
		float distrange = randomnumber * 0.2f;
		Vector3 spawnPosition = Camera.main.transform.position;
		spawnPosition.z += 1f; 
		spawnPosition.x += distrange;
		// A spawn at the previous spawn's x moves 0.2 toward x = 0 (one at 0 stays).
		if (spawnPosition.x == lastSpawnPosition.x)
		{
			if (spawnPosition.x > 0)
			{
				spawnPosition.x -= 0.2f;
			}
			if (spawnPosition.x < 0)
			{
				spawnPosition.x += 0.2f;
			}
		}
		lastSpawnPosition = spawnPosition;
		return spawnPosition;
	}
}
