/*
 * A chaff piece in a sift box. It picks a random wheat sprite and a random drop delay of 3 to 10
 * seconds (0.3–1.0 times 10). The delay counts down only in physics steps where the piece moves at
 * 0.1 units per second or faster. When it runs out, the piece reports to the box, loses its
 * Shakable, moves to the box's drop depth and falls under gravity.
 */
using UnityEngine;

public class ChaffPiece : MonoBehaviour {

	public SiftBox box;
	
	const float MaxDropTime = 10.0f;
	
	bool dropped;
	
	float SiftForce = 0.1f;
	
	float dropTime;
	
	// Use this for initialization
	void Start () {
		int wheatType = Mathf2.BetterRandomInt(2, 3);
		
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("Wheat to be (" + wheatType + ")");
		
		dropTime = Random.Range(0.3f, 1.0f) * MaxDropTime;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate() {
		if (dropped == false) {
			if (rigidbody.velocity.magnitude >= SiftForce) {
				dropTime -= Time.fixedDeltaTime;
				
				if (dropTime <= 0.0f) {
					// The dropped flag makes this branch run only once, so the box is told about
					// each piece a single time.
					dropped = true;
					
					box.ChaffDropped();
					
					Destroy(GetComponent<Shakable>());
					
					transform.position = Vector3Helper.ModifyZ(transform.position, box.GetDropZ());
					rigidbody.velocity = Vector3.zero;
					
					rigidbody.useGravity = true;
				}
			}
		}
	}
}
