/*
 * A touchable fruit pile whose sprite follows its fruitType. Touching it moves the sprite onto the
 * ShopVehicle's load point, destroys the pile and sends the vehicle off.
 */
using UnityEngine;

[RequireComponent (typeof (UnityInputDetectorBehaviour))]
public class ShopFruitPile : MonoBehaviour {
	private Vector3 origPosition;
	
	private ShopVehicle vehicle;
	private bool dropped;
	private FruitType _fruitType;
	private bool initialized;
	
	private tk2dSprite sprite;
	
	// Use this for initialization
	void Start () {
		sprite = transform.Find("sprite").GetComponent<tk2dSprite>();
		initialized = true;
		// Reapplies a fruitType set before Start, since until then the setter only stores the
		// value.
		fruitType = _fruitType;
		origPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTouch(UnityInputDetectorTouch touch){
		vehicle = UnityObjectHelper.FindObjectByType<ShopVehicle>();
		
		// place at zInst
		transform.position = Vector3Helper.ModifyZ(transform.position, (Camera.mainCamera.transform.position.z + Camera.mainCamera.nearClipPlane + 0.01f));
		
		Attach(vehicle.GetLoadTransform());
		vehicle.Leave();
	}
	
	public FruitType fruitType {
		set {
			_fruitType = value;
			if(initialized){
				// The sprite name is the lowercased type plus "pile", so Apple gives "applepile";
				// None hides the sprite and stops the sparkles.
				sprite.spriteId = sprite.GetSpriteIdByName(value.ToString().ToLower() + "pile");
				sprite.renderer.enabled = !(_fruitType == FruitType.None);
				
				// Toggle Icon - Sparkle 
				transform.Find("particles").particleEmitter.emit = sprite.renderer.enabled;
			}
		}
		get {
			return _fruitType;
		}
	}
	
	public void Attach(Transform parent){
		collider.enabled = false;
		// Reparenting the sprite first keeps it alive when this object is destroyed below.
		sprite.transform.parent = parent;
		iTweenParams param = new iTweenParams();
		param.isLocal = true;
		param.time = 0.7f;
		param.easeType = iTween.EaseType.easeOutCubic;
		param.position = Vector3.zero;
		iTween.MoveTo(sprite.gameObject, param.ToHash());
		
		Destroy(gameObject);
	}
}
