/*
 * Gives each tomato pair (a red and a green child) a random tilt and a random chance of being
 * removed, and stores both choices in static dictionaries keyed by a path string, so another
 * instance with the same path reuses them instead of rolling again. Start creates the lookups on
 * first use, then applies rotation before visibility, because RandomVisibility may destroy the
 * children that RandomRotation turns. PrepareForEndSequence marks the red tomato for the end
 * sequence and drops the stored visibility and rotation, so the next Start at that path rolls
 * fresh values.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomTomatoRotation : MonoBehaviour {
	GameObject redTomato;
	GameObject greenTomato;

	/// <summary>
	/// Static, so stored values outlive this component and are shared by every instance; the three
	/// dictionaries are created together in Start while this one is still null.
	/// </summary>
	static Dictionary<string, float> path2rotation;
	static Dictionary<string, bool> path2visible;
	static Dictionary<string, float> path2position;

	void Start () {
		redTomato = transform.Find ("RedTomato").gameObject;
		greenTomato = transform.Find ("GreenTomato").gameObject;
		if (path2rotation == null) {
			path2rotation = new Dictionary<string, float> ();
			path2visible = new Dictionary<string, bool> ();
			path2position = new Dictionary<string, float> ();
		}
		Debug.Log (GetPath());
		RandomRotation ();
		RandomVisibility ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RandomVisibility (){
		// With integers from 0 to 100, both included, values 0 to 9 hide the tomatoes.
		float roll = Mathf2.BetterRandomInt (0, 100);
		bool isVisible = roll >= 10f;
		string path = GetPath ();
		if (path2visible.ContainsKey (path)) {
			isVisible = path2visible [path];
		} else {
			path2visible[path] = isVisible;
		}
		if (!isVisible) {
			Destroy(redTomato);
			Destroy(greenTomato);
		}
	}

	void RandomRotation () {
		string path = GetPath ();
		float curZ = transform.rotation.eulerAngles.z;
		// Example: a current z of 30 gives a target between -15 and 75 degrees; a value already
		// stored for this path replaces the roll.
		float targetZ = UnityEngine.Random.Range (curZ - 45f, curZ + 45f);
		if (path2rotation.ContainsKey (path)) {
			targetZ = path2rotation[path];
		} else {
			path2rotation[path] = targetZ;
		}
		redTomato.transform.eulerAngles = new Vector3 (0f, 0f, targetZ);
		greenTomato.transform.eulerAngles = new Vector3 (0f, 0f, targetZ);
	}

	void RandomPosition (){
		string path = GetPath ();
		float posZ = -UnityEngine.Random.Range (0.1f, 0.2f);
		if (path2position.ContainsKey (path)) {
			posZ = path2position[path];
		} else {
			path2position[path] = posZ;
		}
		Vector3 pos = redTomato.transform.localPosition;
		pos.z = posZ;
		redTomato.transform.localPosition = pos;
		greenTomato.transform.localPosition = pos;
	}

	/// <summary>
	/// The key is the grandparent's name, the fixed segment leaf, then this object's name, so
	/// objects matching at those levels share one entry; it needs a parent and a grandparent,
	/// otherwise transform.parent is null and this throws.
	/// </summary>
	string GetPath() {
		string result = transform.parent.parent.name;
		result += "/leaf";
		result = result + "/" + transform.name;
		return result;

	}
	public void PrepareForEndSequence() {
		string path = GetPath ();
		if (redTomato != null) {
			redTomato.AddComponent<EndSequenceFruitPiece>();
		}
		path2visible.Remove(path);
		path2rotation.Remove(path);
	}
}
